/*
 * Singleton that owns the parental check window: on Awake it instantiates the window prefab from
 * Resources under itself, StartControl announces the window through the static OnShowHide event
 * and shows it, and Closed, called by the window once its closing tween ends, announces it hidden.
 */
using UnityEngine;
using Assets.Scripts.Com.Services;
using System;

namespace Assets.Scripts.Com
{
    public class ParentalControl : SingletonMonoBehaviour<ParentalControl>
    {
        private const string ParentControlResourcesPath = "GUI/ParentalControl/ParentalControl";

        public static event Action<bool> OnShowHide;

        private ParentalControlWindow _window;

        #region Override Methods
        protected override void OnAwake()
        {
            var window = Instantiate(Resources.Load(ParentControlResourcesPath)) as GameObject;
            window.transform.parent = transform;
            _window = window.GetComponent<ParentalControlWindow>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the question; onSuccess runs only after the right answer.
        /// </summary>
        public void StartControl(Action onSuccess)
        {
            // The null check covers the case of no subscribers.
            if (OnShowHide != null)
                OnShowHide(true);
            _window.Show(onSuccess);
        }

        public void Closed()
        {
            if (OnShowHide != null)
                OnShowHide(false);
        }
        #endregion
    }
}
