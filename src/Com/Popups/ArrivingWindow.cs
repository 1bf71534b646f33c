/*
 * The inner window starts at scale zero and scales up to full size over 0.2 s on show. On hide it
 * scales back to zero before invoking the completion callback that PopupManager waits for.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups
{
    public class ArrivingWindow : PopupBaseWindow {
        [SerializeField] GameObject _window;

        protected override void Awake() {
            _window.transform.localScale = Vector3.zero;
        }

        protected override void OnShow() {
            LeanTween.scale(_window, Vector3.one, 0.2f);
        }

        public override void Hide(System.Action callback) {
            LeanTween.scale(_window, Vector3.zero, 0.2f).setOnComplete(callback);
        }
    }
}
