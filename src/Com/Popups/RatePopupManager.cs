/*
 * Runs the rating popup. Start pops in the listed objects and points the anchors at the popups
 * camera. A star click derives a rating from the star's index, lights that many stars and locks
 * all of them. After 0.5 s, a rating of 4 or higher opens a system dialog with Share and Skip
 * buttons, while a lower rating swaps the first window for the second. Rating through Share and
 * sending through Send both call CustomPopupsManager.RateComplete and enable their own reward
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Com.Services;
using Assets.Scripts.Com.Services.Feedback;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class RatePopupManager : MonoBehaviour {
        [SerializeField] PopupBaseWindow _popupWindow;
        [SerializeField] List<GameObject> _object = new List<GameObject>();
        [SerializeField] List<tk2dCameraAnchor> _anchors = new List<tk2dCameraAnchor>();

        [SerializeField] GameObject _firstWindow;
        [SerializeField] GameObject _secondWindow;

        [SerializeField] List<RatePopupStarButton> _stars = new List<RatePopupStarButton>(); 
        [SerializeField] Color _activeStarColor;

        [SerializeField] RatePopupRewardButton _rateRewardButton;
        [SerializeField] RatePopupRewardButton _sendRewardButton;

        [SerializeField] tk2dTextMesh _sendTextLabel;


	    private void Start () {
	        _object.ForEach(go => {
	            go.transform.localScale = Vector3.zero;
	            LeanTween.scale(go, Vector3.one, 0.13f);
	        });
            // Start runs after PopupManager has already called Show on the window, so PopupsCamera
            // is set here. It would not yet be set in Awake.
            _anchors.ForEach(a => a.AnchorCamera = _popupWindow.PopupsCamera);
	    }

        public void Rate(RatePopupStarButton star) {
            // Example: clicking the third star gives index 2, so the rating is 3 and stars 0 to 2
            // take the active color. A star not in the list gives index -1 and rating 0, so no
            // star is lit.
            var rating = _stars.FindIndex(a => a == star) + 1;
            for (int i = 0; i < _stars.Count; i++) {
                // Every star's collider is disabled, so only one rating is accepted while this
                // popup is open.
                _stars[i].collider.enabled = false;
                if(i < rating) {
                    _stars[i].SetColor(_activeStarColor);
                }
            }
            StartCoroutine(RateDelay(rating));
        }

        private IEnumerator RateDelay(int rating) {
            yield return new WaitForSeconds(0.5f);
            if(rating >= 4) {
                // Share checks the internet connection before rating, and Skip closes the popup
                // through DoNotRate.
                var dialog = new MobileSystemDialog(LanguageManager.Instance.GetTextValue("RateDialog.SystemDialog.Title"),
                    LanguageManager.Instance.GetTextValue("RateDialog.SystemDialog.Body"),
                    new List<MobileSystemDialogButton>() {
                        new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("RateDialog.SystemDialog.Share"), CheckInternet),
                        new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("RateDialog.SystemDialog.Skip"), DoNotRate)
                    });
                dialog.Show();
            }
            else {
                // The first window shrinks over 0.2 s, and the second grows only after the same
                // 0.2 s wait, so the two never animate at the same time.
                LeanTween.scale(_firstWindow, Vector3.zero, 0.2f);
                yield return new WaitForSeconds(0.2f);
                LeanTween.scale(_secondWindow, Vector3.one, 0.2f);
            }
        }

        public void Send() {
            // The send reward button is enabled at once. The mail composer opens with the label
            // text only when parental control calls back.
            _sendRewardButton.SetState(true);
            SingletonMonoBehaviour<ParentalControl>.Instance.StartControl(SuccessesParentControl);
        }

        private void SuccessesParentControl() {
            CustomPopupsManager.RateComplete();
            FeedbackMailComposer.Open(_sendTextLabel.text);
        }

        private void CheckInternet() {
            InternetConnection.CheckConnection(RateNow, null, InternetConnection.ConnectionLostMessage.transition);
        }

        private void RateNow() {
            _rateRewardButton.SetState(true);
            CustomPopupsManager.RateComplete();
            RateAction();
        }

        /// <summary>
        /// This method is static so that RateButton can call it without a popup. It opens the
        /// Google Play URL only on Android and does nothing on other platforms.
        /// </summary>
        public static void RateAction() {
            if (Application.platform == RuntimePlatform.Android) {
                Application.OpenURL(ServicesID.GooglePlayAppUrl);
            }
        }

        private void DoNotRate() {
            PopupManager.HidePopup();
        }
	}
}
