using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Sits on the camera and swipes the room under it: while _isSwypeActive, a finger drag moves
    /// _roomTransform in x within ±_scrolBorderX.
    /// </summary>
    public abstract class AbstractCameraSwype : MonoBehaviour
    {
        #region FIELDS

        [SerializeField]
        protected Transform _roomTransform;
        /// <summary>
        /// How far the room may move either way. Start works it out from _roomWidth; a subclass
        /// that replaces Start keeps the value set here.
        /// </summary>
        [SerializeField]
        protected float _scrolBorderX;
        /// <summary>
        /// The room's width in world units.
        /// </summary>
        [SerializeField]
        private float _roomWidth;

        protected bool _isSwypeActive;
        protected tk2dCamera _camera;

        private bool _isSwyping;
        private float _pressPointerX;
        private float _pressRoomX;

        #endregion

        #region MONO

        /// <summary>
        /// The room can move until its edge meets the edge of the view, which is GetOrthoSize()
        /// times the screen's aspect from the centre.
        /// </summary>
        protected virtual void Start()
        {
            _camera = GetComponent<tk2dCamera>();
            CameraInit();

            var halfViewWidth = GetOrthoSize() * Screen.width / Screen.height;
            _scrolBorderX = Mathf.Max(0f, _roomWidth / 2f - halfViewWidth);
        }

        private void Update()
        {
            if (!_isSwypeActive)
            {
                _isSwyping = false;
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                _isSwyping = true;
                _pressPointerX = GetPointerX();
                _pressRoomX = _roomTransform.position.x;
            }
            else if (_isSwyping && Input.GetMouseButton(0))
            {
                var x = Mathf.Clamp(_pressRoomX + GetPointerX() - _pressPointerX, -_scrolBorderX, _scrolBorderX);
                if (x != _roomTransform.position.x)
                {
                    // The finger takes over from a slide-in that is still running.
                    iTween.Stop(_roomTransform.gameObject);
                    _roomTransform.position = new Vector3(x, _roomTransform.position.y, _roomTransform.position.z);
                }
            }
            else
            {
                _isSwyping = false;
            }
        }

        #endregion

        #region METHOD

        protected virtual void CameraInit()
        {
        }

        protected virtual float GetOrthoSize()
        {
            return _camera.CameraSettings.orthographicSize;
        }

        private float GetPointerX()
        {
            return Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }

        #endregion
    }
}
