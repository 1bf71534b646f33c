/*
 * Backdrop behind popups. Show updates the sprite's alpha through ChangeAlpha and enables the
 * collider. Hide sets the alpha to zero and disables the collider, so the collider is on only
 * while the backdrop is shown.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class PopupDummy : MonoBehaviour {
        [SerializeField] tk2dSprite _dummySprite;
        [SerializeField] Collider _collider;

        public void Show() {
            _dummySprite.ChangeAlpha(0.2f, _dummySprite.color.a, 1);
            _collider.enabled = true;
        }

        /// <summary>
        /// A positive time is passed through to SetAlpha. Zero, the default, uses the call without
        /// a time.
        /// </summary>
        public void Hide(float time = 0) {
            if (time > 0) {
                _dummySprite.SetAlpha(time, 0);
            }
            else {
                _dummySprite.SetAlpha(0);
            }
            _collider.enabled = false;
        }
    }
}
