/*
 * Controls the room camera swipe on top of AbstractCameraSwype. StartManager enables swiping once
 * FixicsStartTutorial is complete. On a first visit it also slides the room in from the side given
 * by GlobalConsts.FromSide to an x that depends on the tutorial phase. Popup events pause swiping
 * and restore the earlier state on hide, and SetCameraSwypeState sets it directly. Camera setup
 * and orthographic size come from RoomsPlatformController.
 */
using Assets.Scripts.Com.Enums;
using Assets.Scripts.Com.PlatformController;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms
{
    public class RoomsCameraSwype : AbstractCameraSwype
    {
        /// <summary>
        /// Keeps the swipe state saved when a popup opens. RoomSceneManager also sets the state on
        /// the same popup events, so the final value depends on which handler runs last.
        /// </summary>
        private bool _cachedIsSwypeActive;

        #region MONO

        public void StartManager(bool isStartScene)
        {
            // Before the tutorial is complete, swiping is left as it was rather than enabled here.
            if (FixicsStartTutorial.IsComplete)
            {
                _isSwypeActive = true;   
            }

            if (isStartScene)
            {
                switch (FixicsStartTutorial.CurrentPhase)
                {
                    case FixicsStartTutorial.TutorialPhase.one:
                        CameraMove(0);
                        break;
                    case FixicsStartTutorial.TutorialPhase.two:
                        // Phase two stops one unit inside the left border; with a border of 10,
                        // the room ends at x = -9.
                        CameraMove(-_scrolBorderX + 1);
                        break;
                    default:
                        CameraMove(0);
                        break;
                }
            }
        }

        private void OnEnable()
        {
            PopupManager.OnPopupShow += SetScrollDisable;
            PopupManager.OnPopupHide += SetScrollEnable;
        }

        private void OnDisable()
        {
            PopupManager.OnPopupShow -= SetScrollDisable;
            PopupManager.OnPopupHide -= SetScrollEnable;
        }

        private void SetScrollDisable(Popup popupType)
        {
            _cachedIsSwypeActive = _isSwypeActive;
            _isSwypeActive = false;
        }

        private void SetScrollEnable(Popup popupType)
        {
            _isSwypeActive = _cachedIsSwypeActive;
        }

        #endregion

        #region METHOD

        private void CameraMove(float pos)
        {
            // The room is first snapped to the border on the configured side, so the tween always
            // starts off-centre.
            if (GlobalConsts.FromSide == FromSide.left)
            {
                _roomTransform.position = new Vector3(-_scrolBorderX,
                    _roomTransform.position.y,
                    _roomTransform.position.z);
            }
            else
            {
                _roomTransform.position = new Vector3(_scrolBorderX,
                    _roomTransform.position.y,
                    _roomTransform.position.z);
            }

            // iTween slides the room to pos over 2 s, after a 0.5 s delay, with an overshooting
            // ease.
            iTween.MoveTo(_roomTransform.gameObject,
                iTween.Hash("x", pos,
                    "time", 2f,
                    "delay", 0.5f,
                    "easetype", iTween.EaseType.easeOutBack));
        }

        protected override void CameraInit()
        {
            RoomsPlatformController.CameraInit(transform, _camera);
        }

        protected override float GetOrthoSize()
        {
            return RoomsPlatformController.GetOrthoSize();
        }

        public void SetCameraSwypeState(bool state)
        {
            _isSwypeActive = state;
        }

        #endregion
    }
}
