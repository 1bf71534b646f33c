/*
 * Scroll view for the achievements screen. It stops scrolling while a popup is shown and allows it
 * again when a popup hides. After each scroll settles, it reports which element sits at the
 * horizontal origin as the current page.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.Com.Achives
{
    public class AchievementsScroll : SoftClosingScroll
    {
        [SerializeField]
        private List<Transform> _scrollElements = new List<Transform>();

        /// <summary>
        /// These subscriptions are paired with the removals in OnDisable, so a disabled scroll no
        /// longer reacts to popups.
        /// </summary>
        private void OnEnable()
        {
            PopupManager.OnPopupShow += DisableScroll;
            PopupManager.OnPopupHide += EnableScroll;
        }

        private void OnDisable()
        {

            PopupManager.OnPopupShow -= DisableScroll;
            PopupManager.OnPopupHide -= EnableScroll;
        }

        private void DisableScroll(Popup popup)
        {
            IsScrollActive = false;
        }

        private void EnableScroll(Popup popup)
        {
            IsScrollActive = true;
        }

        protected override void OnStart()
        {
            SceneSoundManager.SoundPlayRandom("Fon_Music");
            UpdateScrollPages(0);
        }

        protected override void OnEndScroll()
        {
            // The current page is the element whose world x is within 0.1 of zero. FindIndex
            // returns -1 if no element is that close.
            UpdateScrollPages(_scrollElements.FindIndex(a => Mathf.Abs(a.position.x) < 0.1f));
        }
    }
}
