/*
 * Each activation toggles the reading lamp without running the base animation. The switch sprite
 * becomes id 31 when on and 30 when off, and the lit overlay's alpha fades linearly to 1 or 0 over
 * 0.3 s.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Rooms.CabinetRoom {
    public class CabinetReadingLamp : RoomItem_scene {
        [SerializeField] tk2dSprite _switcher;
        [SerializeField] tk2dSprite _lampSwitchOn;

        private bool _isSwitchOn;
        /// <summary>
        /// Holds the last tweened alpha, so reversing in the middle of a fade starts from the
        /// current value.
        /// </summary>
        float _currentAlpha;

        protected override void StartAnim() {
            _isSwitchOn = !_isSwitchOn;
            _switcher.SetSprite(_isSwitchOn ? 31 : 30);

            // Cancels any running fade before the new one starts, so only one tween updates the
            // color.
            iTween.Stop(gameObject);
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

        /// <summary>
        /// iTween calls this by name through "onupdate" on each step. Only the alpha changes, and
        /// the overlay keeps its RGB.
        /// </summary>
        void UpdateColor(float alpha) {
            _currentAlpha = alpha;
            _lampSwitchOn.color = new Color(_lampSwitchOn.color.r, _lampSwitchOn.color.g, _lampSwitchOn.color.b, alpha);
        }
    }
}
