/*
 * App Store back end that keeps its state in static fields: a purchase either goes straight to
 * Purchase once product data has arrived or is parked while product data is requested, failure
 * callbacks hide the connection overlay and log the error, and when restoring ends the result
 * check is handed to InAppController.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
	public sealed class AppStoreInAppManager : AbstractInAppManager
	{
		private static bool _isRecivedData = false;
		private static string[] _productIdentifiers;
        private static string _tmpProductIdentifier = string.Empty;
		private static int _countRestoredTransaction = 0;
		private static int _countAlreadyRestoredTransaction = 0;
		/// <summary>
		/// Together with _tmpProductIdentifier, records a purchase requested before product data
		/// arrived.
		/// </summary>
		private static bool _goToPurchaseAfterReceiveProductData = false;

		#region Constructor
		public AppStoreInAppManager ()
		{
		}
		#endregion
		
		#region Private Methods
		private static void RequestProductData ()
		{
		}
		
		private void ProductListReceivedFaild (string error)
		{
			HideConnectionToStore ();
			Debug.Log ("Received product data failed with error: " + error);
		}		
		
		protected override void StartPurchase (InAppProduct productType)
		{
			var inAppId = InAppController.InAppDic.GetDataByKey (productType).InAppId;
            if(_isRecivedData)
            {
                Purchase (inAppId);
            }
			else
            {
                _goToPurchaseAfterReceiveProductData = true;
                _tmpProductIdentifier = inAppId;
				RequestProductData ();
			}
		}
		
		private void Purchase (string productId)
		{
		}
		
		private void PurchaseCancelled (string error)
		{
			HideConnectionToStore ();
			Debug.Log ("Purchase Cancelled with error: " + error);
		}
		
		private void PurchaseFailed (string error)
		{
			HideConnectionToStore ();
			Debug.Log ("Purchase Failed with error: " + error);
		}
		
		protected override void StartRestorePurchases ()
		{
		}
		
		private void RestoreTransactionsFinished ()
		{
			InAppController.StartCheckRestoredTransaction();
		}

		/// <summary>
		/// Picks one message by priority: any newly restored transaction wins, then any
		/// already-restored one, else nothing to restore; with 2 restored and 1 already restored
		/// the success message shows. The overlay is hidden in every branch.
		/// </summary>
		public override void CheckRestoredTransaction ()
		{
			if (_countRestoredTransaction > 0) {
				InAppController.SuccesRestore.Show ();
			} else if (_countAlreadyRestoredTransaction > 0) {
				InAppController.AlreadyRestored.Show ();
			} else {
				InAppController.NothingToRestore.Show ();
			}
			HideConnectionToStore ();
		}
		
		private void RestoreTransactionsFailed (string error)
		{
			HideConnectionToStore ();
			Debug.Log ("Restore transactions failed with error: " + error);
		}

		public override void ShowProgressActivity ()
		{
		}

		public override void HideProgressActivity ()
		{
			
		}
		#endregion
	}
}
