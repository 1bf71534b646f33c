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
        }
        #endregion

        #region Public Methods
        public void StartControl(Action onSuccess)
        {
            onSuccess.Invoke();
        }

        public void Closed()
        {
            if (OnShowHide != null)
                OnShowHide(false);
        }
        #endregion
    }
}
