/*
 * Base popup window. Show stores the popup type and camera, then calls the OnShow hook. By default
 * Hide completes immediately. An override that animates must still call the callback, because
 * PopupManager clears its hiding flag and destroys the popup only from that callback.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Popups {
    public class PopupBaseWindow : MonoBehaviour {
        protected Popup _popupType;

        [HideInInspector] public Camera PopupsCamera;
        public Popup PopupType {
            get {
                return _popupType;
            }
        }

        protected virtual void Awake() {}

        public void Show(Popup popupType, Camera popupsCamera) {
            _popupType = popupType;
            PopupsCamera = popupsCamera;
            OnShow();
        }

        protected virtual void OnShow() {}

        public virtual void Hide(System.Action callback) {
            callback();
        }
    }
}
