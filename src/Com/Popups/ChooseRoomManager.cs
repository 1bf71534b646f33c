/*
 * Drives the room-selection popup's open and close animations. Start runs as a coroutine. It binds
 * the camera anchors to the popup camera, shows the scroll previews and grows the buttons from
 * zero scale. Before the tutorial is complete, it instead locks the scroll and shows a pulsing
 * hand. The close button's collider is enabled only after 0.2 seconds. HideWindow reverses this,
 * shrinking everything over 0.2 seconds before asking PopupManager to hide the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class ChooseRoomManager : MonoBehaviour
    {
        #region FIELDS

        [SerializeField]
        private PopupBaseWindow _popupWindow;
        [SerializeField]
        private ChooseRoomScroll _scrollableArea;
        [SerializeField]
        private List<tk2dCameraAnchor> _anchors =new List<tk2dCameraAnchor>();
        [SerializeField]
        private List<GameObject> _buttons = new List<GameObject>();
        [SerializeField]
        private Collider _closeBtnCollider;
        [SerializeField]
        private GameObject _tutorialHand;

        #endregion

        #region MONO

        private IEnumerator Start()
        {
            _anchors.ForEach(a => { a.AnchorCamera = _popupWindow.PopupsCamera; });
            _scrollableArea.ShowElements();

            _buttons.ForEach(a =>
            {
                // Every button starts at zero scale; in the tutorial branch no tween grows them,
                // so they stay hidden.
                a.transform.localScale = Vector3.zero;
            });
            
            if (TutorialController.IsComplete)
            {
                _scrollableArea.IsScrollActive = true;
                _buttons.ForEach(a =>
                {
                    LeanTween.scale(a, Vector3.one, 0.2f);
                });
            }
            else
            {
                _scrollableArea.IsScrollActive = false;
                ShowTutorialHand();
            }

            // The wait matches the 0.2 second grow tween, so the close button becomes tappable
            // only once the opening animation has run.
            yield return new WaitForSeconds(0.2f);
            _closeBtnCollider.enabled = true;
        }
        
        #endregion

        #region METHOD

        public void HideWindow()
        {
            StartCoroutine(Hide());
        }

        private IEnumerator Hide()
        {
            _scrollableArea.HideElements();

            _buttons.ForEach(a =>
            {
                LeanTween.scale(a, Vector3.zero, 0.2f);
            });

            // Waits out the 0.2 second shrink before the popup is removed.
            yield return new WaitForSeconds(0.2f);

            PopupManager.HidePopup();
        }

        private void ShowTutorialHand()
        {
            _tutorialHand.SetActive(true);
            // The hand pops to full size over 0.5 s after a 1.5 s delay. From 2 s on, the next
            // tween pulses it between full size and 0.8 every second.
            LeanTween.scale(_tutorialHand, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(1.5f);
            LeanTween.scale(_tutorialHand, new Vector3(0.8f, 0.8f, 1), 1f).setLoopPingPong().setDelay(2f);
        }
        
        #endregion
    }
}
