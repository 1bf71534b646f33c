/*
 * Each activation toggles the lamp. The switch sprite flips between the configured on and off
 * sprite ids, and the alpha of every lamp sprite fades linearly toward 1 or 0 over _time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.BedRoom {
    public class LampSwitcher : InteractiveObject {
        [SerializeField] List<tk2dSprite> _spritesLamp;
        [SerializeField] float _time;
        [SerializeField] int _switchOnSpriteId;
        [SerializeField] int _switchOffSpriteId;

        /// <summary>
        /// Holds the last tweened alpha, so a toggle in the middle of a fade starts from the
        /// current value instead of jumping.
        /// </summary>
        float _currentAlpha;
        bool _isSwitchOn;
        private tk2dSprite _sprite;

        protected override void Awake() {
            base.Awake();
            _sprite = GetComponent<tk2dSprite>();
        }

        protected override void StartAnim() {
            _isSwitchOn = !_isSwitchOn;
            _sprite.SetSprite(_isSwitchOn ? _switchOnSpriteId : _switchOffSpriteId);

            // Stopping the running tween first keeps two ValueTo tweens from driving
            // UpdateSpriteAlpha at the same time.
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject,
                iTween.Hash(
                    "from", _currentAlpha,
                    "to", _isSwitchOn ? 1f : 0f,
                    "time", _time,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", "UpdateSpriteAlpha"
                    )
                );
        }

        /// <summary>
        /// iTween calls this by name through "onupdate" with each interpolated value. Example: a
        /// fade from 0 with _time 1 is toggled after 0.5 s at alpha 0.5, so the next fade runs from
        /// 0.5 down to 0 over a full second.
        /// </summary>
        void UpdateSpriteAlpha(float alpha) {
            _currentAlpha = alpha;
            foreach (var tk2DSprite in _spritesLamp) {
                tk2DSprite.color = new Color(tk2DSprite.color.r, tk2DSprite.color.g, tk2DSprite.color.b, alpha);
            }
        }
    }
}
