/*
 * Keeps one popup on screen at a time. OnAwake creates a dedicated popups camera and dimming
 * backdrop under the singleton, and ShowPopup loads the requested prefab from Resources, shows it,
 * raises the backdrop and fires OnPopupShow. HidePopup starts the popup's own hide animation, and
 * ComleteHidePopup then fires OnPopupHide and destroys the popup. A request made while a popup is
 * open first hides the current one, then opens the cached request 0.1 s later. All state is static
 * and shared by every caller.
 */
using System;
using System.Collections;
using Assets.Scripts.Com.Popups;
using UnityEngine;

namespace Assets.Scripts.Com {
    public class PopupManager : SingletonMonoBehaviour<PopupManager> {
        private const string PopupsCameraResourcesPath = "GUI/Popups/PopupsCamera";
        public static event Action<Popup> OnPopupShow;
        public static event Action<Popup> OnPopupHide;

        /// <summary>
        /// Never reset to null; IsPopupOpened depends on Unity's overloaded null check, which
        /// reports a destroyed popup as null once Destroy has taken effect at the end of the frame.
        /// </summary>
        private static PopupBaseWindow _activePopup;
        private static Camera _popupsCamera;
        private static PopupDummy _popupBackDummy = null;
        /// <summary>
        /// Set while a replacement popup is queued. ShowPopup ignores every call while it is set,
        /// so only the first queued request survives.
        /// </summary>
        private static bool _isOpenAnotherPopup;
        private static Popup _cachedPopup;
        /// <summary>
        /// Set while the active popup plays its hide animation, so it is hidden only once.
        /// </summary>
        private static bool _isHiding;

        public static bool IsPopupOpened {
            get { return _activePopup != null; }
        }

        /// <summary>
        /// On a level load, any open popup is destroyed at once, without its hide animation and
        /// without OnPopupHide.
        /// </summary>
        void OnLevelWasLoaded(int levelId) {
            _isHiding = false;
            if (_activePopup != null) {
                _popupBackDummy.Hide();
                Destroy(_activePopup.gameObject);
            }
        }

        protected override void OnAwake() {
            var cam = Instantiate(Resources.Load(PopupsCameraResourcesPath)) as GameObject;
            _popupsCamera = cam.GetComponent<Camera>();
            cam.transform.parent = transform;
            // The camera sits at z -200 under the manager, and popups are placed at z -70 in front
            // of it.
            cam.transform.localPosition = new Vector3(0, 0, -200);
            _popupBackDummy = cam.GetComponentInChildren<PopupDummy>();
        }

        public static void ShowPopup(Popup popupType) {
            if (_isOpenAnotherPopup) {
                return;
            }

            // Example: Store is open and ShowPopup(Options) is called. The flag is set, Options is
            // cached and Store starts hiding. When its animation ends, OpenPopupWithDelay clears
            // the flag and shows Options.
            if (_activePopup != null) {
                _isOpenAnotherPopup = true;
                _cachedPopup = popupType;
                HidePopup();
                return;
            }
            var playersPopup = Resources.Load(PopupDictionary.GetPopupData(popupType).ResourcesPath);
            // If no prefab loads from the path, nothing opens and no event fires.
            if (playersPopup == null) return;
            var popupObj = Instantiate(playersPopup) as GameObject;
            popupObj.transform.parent = Instance.transform;
            popupObj.transform.localPosition = new Vector3(0, 0, -70);
            _activePopup = popupObj.GetComponent<PopupBaseWindow>();
            _activePopup.Show(popupType, _popupsCamera);
            _popupBackDummy.Show();
            
            if (OnPopupShow != null) {
                OnPopupShow(popupType);
            }
        }

        public static void HidePopup() {
            // _isHiding stops a second hide from restarting the animation or destroying the popup
            // twice.
            if (_activePopup != null && !_isHiding) {
                _isHiding = true;
                _activePopup.Hide(ComleteHidePopup);
            }
        }

        /// <summary>
        /// Runs as the window's Hide callback. OnPopupHide fires before Destroy, so handlers still
        /// see a live popup.
        /// </summary>
        private static void ComleteHidePopup() {
            _isHiding = false;
            if (OnPopupHide != null) {
                OnPopupHide(_activePopup.PopupType);
            }
            Destroy(_activePopup.gameObject);

            if (_isOpenAnotherPopup) {
                // When a replacement is queued the backdrop stays up. Otherwise it fades out over
                // 0.2 s.
                Instance.StartCoroutine(Instance.OpenPopupWithDelay());
            }
            else {
                _popupBackDummy.Hide(0.2f);
            }
        }

        IEnumerator OpenPopupWithDelay() {
            // By the time this wait ends, the Destroy from the completed hide has taken effect, so
            // _activePopup reads as null and ShowPopup opens the cached popup instead of hiding
            // again.
            yield return new WaitForSeconds(0.1f);
            _isOpenAnotherPopup = false;
            ShowPopup(_cachedPopup);
        }


    }
}
