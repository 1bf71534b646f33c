/*
 * New part whose first child has two poses, one for resting on the panel and one for dragging,
 * each made of scale, z rotation and local position. Start snaps the child to the panel pose. Drag
 * start and the return tween it to the drag or panel pose over _timeScale seconds, then call
 * OnDragEvent for subclasses.
 */
using UnityEngine;
using tweenEaseTypeOld = iTween.EaseType;

namespace Assets.Scripts.Com.Game
{
    public class Instrument_NewPartScaling : Instrument_NewPart
    {
        [SerializeField]
        private float _panelPartAngle;

        [SerializeField]
        private float _dragObjAngle;

        private GameObject _child;

        [SerializeField]
        private float _panelPartScale = 1;

        [SerializeField]
        private float _dragObjScale = 1;

        [SerializeField]
        private Vector3 _panelPartPos = Vector3.zero;

        [SerializeField]
        private Vector3 _dragObjPos = Vector3.zero;

        [SerializeField]
        private float _timeScale = .5f;

        protected override void Start()
        {
            base.Start();

            _child = base.transform.GetChild(0).gameObject;
            // The panel pose is set immediately rather than tweened, so the part shows it from the
            // first frame.
            _child.transform.localScale = new Vector3(this._panelPartScale, this._panelPartScale, 1);
            _child.transform.localRotation = Quaternion.Euler(new Vector3(0,0,_panelPartAngle));
            _child.transform.localPosition = _panelPartPos;
        }

        protected override void NewPartStartDragEvent()
        {
            this.SetScaleAndRotation(this._dragObjScale, this._dragObjAngle, this._dragObjPos);
            this.OnDragEvent(true);
        }

        protected override void NewPartEndDragEvent()
        {
            this.SetScaleAndRotation(this._panelPartScale, this._panelPartAngle, this._panelPartPos);
            this.OnDragEvent(false);
        }

        /// <summary>
        /// The three tweens run in parallel over the same time. Example: panel scale 0.6 and drag
        /// scale 1 make the child grow from 0.6 to 1 in 0.5 s when picked up.
        /// </summary>
        private void SetScaleAndRotation(float scale, float angle, Vector3 pos)
        {
            iTween.ScaleTo(this._child, iTween.Hash("x", scale, "y", scale, "time", this._timeScale, "easetype", tweenEaseTypeOld.linear));
            iTween.RotateTo(this._child, iTween.Hash("z", angle, "time", this._timeScale, "easetype", tweenEaseTypeOld.linear));
            iTween.MoveTo(this._child, iTween.Hash("position", pos, "time", this._timeScale, "islocal", true, "easetype", tweenEaseTypeOld.linear));
        }

        /// <summary>
        /// Called with true on drag start and false on return, after the pose tweens have started.
        /// </summary>
        protected virtual void OnDragEvent(bool isStart)
        {

        }
    }
}
