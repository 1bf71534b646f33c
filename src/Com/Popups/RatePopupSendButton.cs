/*
 * Forwards its click to Send on the referenced RatePopupManager.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups {
    public class RatePopupSendButton : AbstractButton {
        [SerializeField] RatePopupManager _rateManager;

        private void Start() {
        }

        protected override void ButtonAction() {
            _rateManager.Send();
        }
    }
}
