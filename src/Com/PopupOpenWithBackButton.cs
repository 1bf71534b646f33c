/*
 * This back-button variant opens its popup only when no popup is currently open.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class PopupOpenWithBackButton : PopupOpenButton {

        protected override void BackButtonClick() {
            if (_isBackButton && !PopupManager.IsPopupOpened) {
                ButtonAction();
            }
        }
    }
}
