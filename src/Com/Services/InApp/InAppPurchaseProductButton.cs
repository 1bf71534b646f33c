/*
 * Shop button for one product: it listens for price and purchase events only while enabled, shows
 * the price or a bought state, and asks InAppController to buy when tapped.
 */
using UnityEngine;
using SmartLocalization;

namespace Assets.Scripts.Com.Services.InApp
{
    public class InAppPurchaseProductButton : AbstractButton
    {
        [SerializeField]
        private InAppProduct _productType;
        [SerializeField]
        private tk2dTextMesh _priceTextMesh;

        private AbstractProductData _productData;

		#region Unity Methods
		protected override void OnEnable ()
		{
			base.OnEnable ();	
			InAppController.OnProductListReceived += PriceRefresh;
			InAppController.OnPurchaseSuccesses += PurchaseComplete;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			InAppController.OnProductListReceived -= PriceRefresh;
			InAppController.OnPurchaseSuccesses -= PurchaseComplete;
		}

		private void Start ()
		{
			// _productData must be set before PriceRefresh, which reads it.
			_productData = InAppController.InAppDic.GetDataByKey (_productType);
			PriceRefresh ();
		}
		#endregion

		private void PurchaseComplete (InAppProduct productType)
		{
			if (productType == _productType) {
				PriceRefresh ();
			}
		}

		/// <summary>
		/// Without a price text mesh nothing changes, including the collider. A bought
		/// non-consumable disables the collider so it can't be tapped again and shows the localized
		/// InApps.Bought text; any other case shows price and currency, e.g. Price 1.99 and
		/// Currency USD give 1.99 USD.
		/// </summary>
		private void PriceRefresh ()
		{
			if (_priceTextMesh == null) {
				return;
			}

			switch (_productData.ProductType) {
			case InAppProductType.Consumable:
				_priceTextMesh.text = string.Format ("{0} {1}", _productData.Price.Value, _productData.Currency.Value);
				break;
			case InAppProductType.NonConsumable:
				if ((_productData as NonConcumableProductData).IsPurchased.Value == true) {
					GetComponent<Collider>().enabled = false;
					_priceTextMesh.text = LanguageManager.Instance.GetTextValue("InApps.Bought");
				} else {
					_priceTextMesh.text = string.Format ("{0} {1}", _productData.Price.Value, _productData.Currency.Value);
				}
				break;
			default:
				_priceTextMesh.text = string.Format ("{0} {1}", _productData.Price.Value, _productData.Currency.Value);
				break;
			}
		}

        protected override void ButtonAction()
        {
            InAppController.PurchaseProduct(_productType);
        }
    }
}
