/*
 * One rating star. A click passes the star itself to the manager, which uses the star's position
 * in its list as the rating. SetColor tints the star when it is lit.
 */
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com.Popups {
    public class RatePopupStarButton : AbstractButton {
        [SerializeField] RatePopupManager _rateManager;
        [SerializeField] tk2dSprite _sprite;

        protected override void ButtonAction() {
            _rateManager.Rate(this);
        }

        public void SetColor(Color color) {
            _sprite.color = color;
        }
    }
}
