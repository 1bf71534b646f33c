/*
 * Opens the serialized popup type through PopupManager when clicked. When _isBackButton is set it
 * also opens on the Android back button, which is subscribed only while the button is enabled.
 * BackButtonClick is virtual so that subclasses can add conditions.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class PopupOpenButton : AbstractButton {
        [SerializeField] protected Popup _popupType;
        [SerializeField] protected bool _isBackButton;

        protected override void OnEnable() {
            base.OnEnable();
            AndroidBackButton.OnClick += BackButtonClick;
        }

        protected override void OnDisable() {
            base.OnDisable();
            AndroidBackButton.OnClick -= BackButtonClick;
        }

        protected virtual void BackButtonClick() {
            if (_isBackButton) {
                ButtonAction();
            }
        }

        protected override void ButtonAction() {
            PopupManager.ShowPopup(_popupType);
        }
    }
}
