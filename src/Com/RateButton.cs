/*
 * Opens the store page through RatePopupManager.RateAction, which acts only on Android.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class RateButton : AbstractButton {

        protected override void ButtonAction() {
            RatePopupManager.RateAction();
        }
    }
}
