/*
 * On activation, every 0.05 s the shake transform jumps to a random local x,y offset within plus
 * or minus _shakeRate. The repeating call is cancelled after _time seconds.
 */
using UnityEngine;

namespace Assets.Scripts.Rooms.BedRoom {
    public class Phone : RoomItem_scene {
        [SerializeField] Transform _shakeTransform;
        [SerializeField] float _shakeRate = 0.03f;
        [SerializeField] float _time = 2;

        protected override void StartAnim() {
            // A second activation before _time ends adds another repeating call. The first
            // StopShakePhone cancels every pending ShakePhone by name, ending both at once.
            InvokeRepeating("ShakePhone", 0, 0.05f);
            Invoke("StopShakePhone", _time);
        }

        void ShakePhone() {
            _shakeTransform.localPosition = new Vector3(
                Random.Range(-_shakeRate, _shakeRate),
                Random.Range(-_shakeRate, _shakeRate),
                0
                );
        }

        void StopShakePhone() {
            CancelInvoke("ShakePhone");
        }
    }
}
