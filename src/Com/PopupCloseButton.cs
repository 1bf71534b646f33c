/*
 * Closes the current popup when clicked, and also on the Android back button when _isBackButton is
 * set; the back-button event is subscribed only while this component is enabled.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class PopupCloseButton : AbstractButton {
        [SerializeField] bool _isBackButton;

        protected override void OnEnable() {
            base.OnEnable();
            AndroidBackButton.OnClick += BackButtonClick;
        }

        /// <summary>
        /// Removing the handler here balances OnEnable, so a disabled button stops reacting to back
        /// presses.
        /// </summary>
        protected override void OnDisable() {
            base.OnDisable();
            AndroidBackButton.OnClick -= BackButtonClick;
        }

        private void BackButtonClick() {
            if (_isBackButton) {
                ButtonAction();
            }
        }

        protected override void ButtonAction() {
            PopupManager.HidePopup();
        }
    }
}
