/*
 * Each activation toggles the stand lamp. It plays the animator and crossfades over 0.3 s: the on
 * sprites move toward alpha 1 and the off sprites toward 0, or the reverse. Further activations
 * are ignored until AnimEnd clears the busy flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.CabinetRoom {
    public class CabinetStandLamp : InteractiveObject {
        [SerializeField] List<tk2dSprite> _offSprites;
        [SerializeField] List<tk2dSprite> _onSprites;
        bool _isSwitchOn;
        bool _isAnimeted;
        float _currentAlpha;

        protected override void StartAnim() {
            // While _isAnimeted is set, the on/off state and the tween stay untouched.
            if (!_isAnimeted) {
                _isSwitchOn = !_isSwitchOn;
                _isAnimeted = true;
                AnimatorPlay();

                iTween.ValueTo(gameObject,
                    iTween.Hash(
                        "from", _currentAlpha,
                        "to", _isSwitchOn ? 1f : 0f,
                        "time", 0.3f,
                        "easetype", iTween.EaseType.linear,
                        "onupdate", "UpdateColor"
                        )
                    );
            }
        }

        /// <summary>
        /// Clears the busy flag so the next activation can toggle the lamp again.
        /// </summary>
        void AnimEnd() {
            _isAnimeted = false;
        }

        void UpdateColor(float alpha) {
            _currentAlpha = alpha;
            _onSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, alpha));
            // Off sprites take the complementary alpha, so the two sets always sum to 1. Example:
            // at alpha 0.25 the on sprites are at 0.25 and the off sprites at 0.75.
            _offSprites.ForEach(a => a.color = new Color(a.color.r, a.color.g, a.color.b, 1 - alpha));
        }
    }
}
