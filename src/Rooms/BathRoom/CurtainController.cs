/*
 * Fades the curtain folds between full opacity and 0.3 alpha. Show tweens to 1 and Hide tweens to
 * 0.3 over 0.4 s, and each is skipped when the alpha is already at its target or beyond it.
 */
using UnityEngine;

namespace Assets.Scripts.Rooms.BathRoom
{
    public class CurtainController : MonoBehaviour {
        [SerializeField] tk2dSprite _folds;
        float _currentAlpha = 1;

        void Show() {
            if ( _currentAlpha < 1) {
                TweenAlphaTo(1);
            }
        }

        void Hide() {
            if (_currentAlpha > 0.3f) {
                TweenAlphaTo(0.3f);
            }
        }

        void TweenAlphaTo(float alpha) {
            // Stopping the running tween lets a reversal start from _currentAlpha without two
            // tweens competing.
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject,
                iTween.Hash(
                    "from", _currentAlpha, 
                    "to", alpha,
                    "time", 0.4f,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", "ColorUpdate"
                    )
            );
        }

        /// <summary>
        /// The color is set to white with the given alpha, which replaces any tint. Example: a Hide
        /// from 1 reaches 0.65 halfway through.
        /// </summary>
        void ColorUpdate(float alpha) {
            _currentAlpha = alpha;
            _folds.color = new Color(1,1,1,alpha);
        }
    }
}
