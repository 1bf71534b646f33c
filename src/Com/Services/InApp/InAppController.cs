/*
 * Static front for the platform's store manager. The static constructor picks the App Store
 * manager on iPhone and the Google one elsewhere, then runs its Init, so the first touch of any
 * member here does that work. Purchases, restores and the store progress indicator are passed
 * straight to that manager. PurchaseSuccesses and ProductListReceived raise the matching events
 * for subscribers. The dialog properties build localized one-button dialogs.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    /// <summary>
    /// Owns the products and the store manager of the platform; the manager is created, and
    /// connects to the store, on the first use of this class.
    /// </summary>
    public static class InAppController
    {
        #region Public Variables
        public static InAppDictionary InAppDic = new InAppDictionary();

        /// <summary>
        /// Null while nothing is subscribed, so the raising methods check before invoking.
        /// </summary>
        public static event Action OnProductListReceived;
        public static event Action<InAppProduct> OnPurchaseSuccesses;
        #endregion

        #region Private Variables
        private static AbstractInAppManager _manager;
        #endregion

        #region Constructor
        static InAppController()
        {
            // Every other platform, the editor included, gets the Google manager.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _manager = new AppStoreInAppManager();
            }
            else
            {
                _manager = new GoogleInAppManager();
            }
            // Runs once; if it throws, the type fails to initialize and every later use of
            // InAppController throws as well.
            _manager.Init();
        }
        #endregion

        #region Dialogs
        /// <summary>
        /// Each read builds a new dialog from the current language, so a language change shows up
        /// on the next read.
        /// </summary>
        public static MobileSystemDialog SuccesBuy
        {
            get { return CreateDialog("InApps.SuccesBuy"); }
        }

        public static MobileSystemDialog SuccesRestore
        {
            get { return CreateDialog("InApps.SuccesRestore"); }
        }

        public static MobileSystemDialog AlreadyRestored
        {
            get { return CreateDialog("InApps.AlreadyRestored"); }
        }

        public static MobileSystemDialog NothingToRestore
        {
            get { return CreateDialog("InApps.NothingToRestore"); }
        }
        #endregion

        #region Public Methods
        public static void PurchaseProduct(InAppProduct product)
        {
            _manager.PurchaseProduct(product);
        }

        public static void RestorePurchases()
        {
            _manager.RestorePurchases();
        }

        public static void StartCheckRestoredTransaction()
        {
            _manager.CheckRestoredTransaction();
        }

        /// <summary>
        /// Shows the manager's progress indicator; HideConnectionToStore hides it.
        /// </summary>
        public static void ShowConnectionToStore()
        {
            _manager.ShowProgressActivity();
        }

        public static void HideConnectionToStore()
        {
            _manager.HideProgressActivity();
        }

        /// <summary>
        /// The manager has already run the product's action and stored the purchase.
        /// </summary>
        public static void PurchaseSuccesses(InAppProduct product)
        {
            DebugMessage(product + " purchased");
            // Logs the purchase before subscribers run, so the log keeps the order of events.
            if (OnPurchaseSuccesses != null)
                OnPurchaseSuccesses(product);
        }

        public static void ProductListReceived()
        {
            if (OnProductListReceived != null)
                OnProductListReceived();
        }

        public static void DebugMessage(string message)
        {
            Debug.Log("InApp: " + message);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The title and the Ok button are the same for all store dialogs; only the body key
        /// differs.
        /// </summary>
        private static MobileSystemDialog CreateDialog(string bodyKey)
        {
            return new MobileSystemDialog(LanguageManager.Instance.GetTextValue("InApps.Dialog.Title"),
                LanguageManager.Instance.GetTextValue(bodyKey),
                new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok")) });
        }
        #endregion
    }
}
