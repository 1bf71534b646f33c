/*
 * Camera swipe for the achievements screen. It enables swiping, moves the room to the origin, and
 * then eases it to the scroll border x over two seconds after a half-second delay.
 */
using UnityEngine;


namespace Assets.Scripts.Com.Achives
{
    public class AchivementsCameraSwype : AbstractCameraSwype
    {
        [SerializeField] public Color color;

        protected override void Start()
        {
            _isSwypeActive = true;

            _roomTransform.position = Vector3.zero;

            iTween.MoveTo(_roomTransform.gameObject, iTween.Hash("x", _scrolBorderX, "time", 2f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));

        }
    }
}
