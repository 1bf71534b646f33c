/*
 * Google Play back end built as a chain of one-shot callbacks: on Android the constructor
 * registers two products and connects, a successful connection requests product details, and the
 * details fill each product's price fields, notify InAppController and then run a pass over owned
 * purchases. Purchases go straight to the billing client, whose purchase callback logs analytics,
 * applies the purchase and consumes consumables. On other platforms the constructor does nothing,
 * so none of these callbacks are wired.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    public class GoogleInAppManager : AbstractInAppManager
	{
        #region Constructor
		public GoogleInAppManager ()
		{
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidInAppPurchaseManager.ActionProductPurchased += PurchaseSuccessful;
                AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
                // Only the RemoveAds and UnlockAllRooms ids are added to the client before
                // connecting.
                AndroidInAppPurchaseManager.Client.AddProduct(InAppController.InAppDic.GetDataByKey(InAppProduct.RemoveAds).InAppId);
                AndroidInAppPurchaseManager.Client.AddProduct(InAppController.InAppDic.GetDataByKey(InAppProduct.UnlockAllRooms).InAppId);

                AndroidInAppPurchaseManager.Client.Connect("YOUR_GOOGLE_PLAY_LICENSE_KEY");
            }
		}
        #endregion

        #region Private Methods
        private void OnBillingConnected(BillingResult result)
        {
            // Unsubscribing first makes this handler run once, so a later setup event does not
            // start another retrieval through this instance.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

            if (result.isSuccess)
            {
                InAppController.DebugMessage("OnBillingConnected successes");

                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            }
            else
            {
                InAppController.DebugMessage("OnBillingConnected failed");
            }
        }

        private void OnRetrieveProductsFinised(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

            if (result.isSuccess)
            {
                InAppController.DebugMessage("OnRetrieveProductsFinised successes");
                InAppController.DebugMessage("Products count = " + AndroidInAppPurchaseManager.Client.Inventory.Products.Count.ToString());

                // Every returned SKU must exist in InAppDic; otherwise productData is null and the
                // loop throws.
                foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products)
                {
                    InAppController.DebugMessage(product.SKU + " / " + product.LocalizedPrice);
                    var productData = InAppController.InAppDic.GetDataByInAppId(product.SKU);
                    productData.Price.Value = product.LocalizedPrice;

                    int priceInt = 0;
                    // PriceAmountMicros is in millionths of the currency unit and integer division
                    // truncates, so 1990000 becomes 1. A value outside int range fails the parse
                    // and leaves PriceInt as it was.
                    if (int.TryParse(product.PriceAmountMicros.ToString(), out priceInt))
                    {
                        productData.PriceInt.Value = priceInt / 1000000;
                    }
                    productData.CurrencyCode.Value = product.PriceCurrencyCode;
                }
                InAppController.ProductListReceived();
                // Restoring runs after prices are filled, so restored products already carry their
                // price data.
                StartRestorePurchases();
            }
            else
            {
                InAppController.DebugMessage("OnRetrieveProductsFinised failed");
            }
        }

        /// <summary>
        /// The overlay was already shown by PurchaseProduct in the base class before this runs.
        /// </summary>
        protected override void StartPurchase(InAppProduct productId)
        {
            var inAppId = InAppController.InAppDic.GetDataByKey(productId).InAppId;
            AndroidInAppPurchaseManager.Client.Purchase(inAppId);
        }
        #endregion

        #region Event Handlers
        private void PurchaseSuccessful(BillingResult result)
        {
            // Hidden before the result check, so a failed purchase also clears the overlay and is
            // otherwise ignored.
            HideConnectionToStore();

            if (result.isSuccess)
            {
                var data = InAppController.InAppDic.GetDataByInAppId(result.purchase.SKU);

                // Both analytics calls use the truncated whole-unit PriceInt and the CurrencyCode
                // stored during product retrieval.
                StatisticController.LogEvent("PROFIT", "in_app", data.InAppId, data.PriceInt.Value);
                StatisticController.LogTransaction(result.purchase.OrderId, data.PriceInt.Value, data.CurrencyCode.Value);
                ComplitePurchase(data.InAppId);

                InAppController.SuccesBuy.Show();

                if (data is ConcumableProductData)
                {
                    InAppController.DebugMessage(data.InAppId + " consumed");
                    // Consuming lets a consumable product be bought again.
                    AndroidInAppPurchaseManager.Client.Consume(data.InAppId);
                }
            }
        }

        protected override void StartRestorePurchases()
        {
            // Walks the client's inventory purchases, handling only entries with State 0:
            // non-consumables are reapplied through ComplitePurchase and then consumed, other
            // products are just consumed.
            foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
            {
                if (purchase.State == 0)
                {
                    var data = InAppController.InAppDic.GetDataByInAppId(purchase.SKU);
                    if (data is NonConcumableProductData)
                    {
                        InAppController.DebugMessage(purchase.SKU + " restored");
                        ComplitePurchase(purchase.SKU);
                        AndroidInAppPurchaseManager.Client.Consume(data.InAppId);
                    }
                    else
                    {
                        InAppController.DebugMessage(data.InAppId + " consumed");
                        AndroidInAppPurchaseManager.Client.Consume(data.InAppId);
                    }
                }
            }
        }
        #endregion
    }
}
