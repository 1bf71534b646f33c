/*
 * Opens its popup only when ParentalControl.StartControl invokes the base open action as its
 * callback.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class PopupOpenWithParentalControlButton : PopupOpenButton {

        protected override void ButtonAction() {
            SingletonMonoBehaviour<ParentalControl>.Instance.StartControl(base.ButtonAction);
        }
    }
}
