/*
 * Reward button that starts disabled. Once the rating popup enables it, a click adds 100 currency,
 * passing this button's position and that of the object tagged BatteryEndofPath. The click then
 * disables the button, so it pays once per enabling.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups {
    public class RatePopupRewardButton : AbstractButton {
        [SerializeField] tk2dBaseSprite _sprite;

        private void Start() {
            SetState(false);
        }

        protected override void ButtonAction() {
            CurrencyController.AddCurrency(100, transform.position, GameObject.FindGameObjectWithTag("BatteryEndofPath").transform.position);
            SetState(false);
        }

        /// <summary>
        /// The state sets both clickability and the sprite: sprite id 13 when on, 36 when off.
        /// </summary>
        public void SetState(bool state) {
            collider.enabled = state;
            _sprite.SetSprite(state ? 13 : 36);
        }
    }
}
