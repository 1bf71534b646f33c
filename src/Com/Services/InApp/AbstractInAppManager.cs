/*
 * Base for store back ends: the public PurchaseProduct and RestorePurchases calls show the
 * connection overlay and then hand off to the subclass's StartPurchase or StartRestorePurchases,
 * and subclasses report each completed purchase through ComplitePurchase, which applies it to the
 * product data and notifies InAppController.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
	public abstract class AbstractInAppManager
    {
        #region Constructor
        protected AbstractInAppManager()
        {
        }
        #endregion

        #region Protected abstract Methods
        protected abstract void StartPurchase(InAppProduct productType);
        protected abstract void StartRestorePurchases();
        #endregion

        #region Public Methods
        public void Init()
        {
            InAppController.DebugMessage("InAppManager create");
        }

        public void PurchaseProduct(InAppProduct productType)
        {
            ShowConnectionToStore();
            StartPurchase(productType);
        }

        protected void ComplitePurchase(string productId)
        {
            // The store id must exist in InAppDic; an unknown id yields null from the lookup and
            // the next line throws.
            var data = InAppController.InAppDic.GetDataByInAppId(productId);
            if (data.OnPurchaseAction != null)
            {
                data.OnPurchaseAction();
            }
            // The flag is set before InAppController.PurchaseSuccesses runs, so anything it
            // triggers reads the bought state.
            if (data.ProductType == InAppProductType.NonConsumable)
            {
                (data as NonConcumableProductData).IsPurchased.Value = true;
            }
            InAppController.PurchaseSuccesses(data.InApp);
        }

        public void RestorePurchases()
        {
            ShowConnectionToStore();
            StartRestorePurchases();
		}

		public virtual void CheckRestoredTransaction ()
		{
			
		}

        protected void ShowConnectionToStore()
        {
            InAppController.ShowConnectionToStore();
        }

        protected void HideConnectionToStore()
        {
            InAppController.HideConnectionToStore();
        }

		/// <summary>
		/// Default does nothing; subclasses may override.
		/// </summary>
		public virtual void ShowProgressActivity ()
		{

		}

		public virtual void HideProgressActivity ()
		{

		}
        #endregion
    }
}
