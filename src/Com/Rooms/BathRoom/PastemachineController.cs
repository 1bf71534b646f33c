/*
 * Each activation runs the base animation and emits particles at 15 per second for 1 s. It then
 * waits 0.5 s more before it accepts another activation.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.BathRoom {
    public class PastemachineController : RoomItem_scene {
        [SerializeField] ParticleSystem _paste;
        private bool _isPlaying;

        protected override void StartAnim() {
            // Activations during the 1.5 s cycle are ignored, so overlapping coroutines cannot
            // switch emission off early.
            if (!_isPlaying) {
                _isPlaying = true;
                base.StartAnim();
                StartCoroutine(ParticlePlay());
            }
        }

        IEnumerator ParticlePlay() {
            _paste.emissionRate = 15;
            yield return new WaitForSeconds(1);
            _paste.emissionRate = 0;
            yield return new WaitForSeconds(0.5f);
            _isPlaying = false;
        }
    }
}
