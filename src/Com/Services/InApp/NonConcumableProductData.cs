/*
 * Product records used by the in-app code: the abstract base holds a product's identity and four
 * keyed price values whose keys come from PrefsName, and the two sealed subclasses set
 * ProductType, with the non-consumable one adding a keyed purchased flag.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.Com.Services.InApp
{
    public abstract class AbstractProductData
    {
        #region Const
        /// <summary>
        /// Each format takes PrefsName, so a PrefsName of Abc yields the keys Abc_PRICE,
        /// Abc_PRICE_INT, Abc_CURRENCY and Abc_CURRENCY_CODE; two products with the same PrefsName
        /// would share these values.
        /// </summary>
        private const string PricePrefsFormat = "{0}_PRICE";
        private const string PriceIntPrefsFormat = "{0}_PRICE_INT";
        private const string CurrencyPrefsFormat = "{0}_CURRENCY";
        private const string CurrencyCodePrefsFormat = "{0}_CURRENCY_CODE";
        #endregion

        #region Public Variables
        public InAppProduct InApp;
        public string InAppId;
        public InAppProductType ProductType;
        public string PrefsName;
        /// <summary>
        /// No constructor here sets it, so it stays false unless assigned elsewhere.
        /// </summary>
        public bool IsActive;
        public string DefaultPrice;
        public string DefaultCurrency;

        public SerializedPrefsString Price;
        public SerializedPrefsInt PriceInt;
        public SerializedPrefsString Currency;
        public SerializedPrefsString CurrencyCode;
        public Action OnPurchaseAction;
        #endregion

        #region Constructor
        public AbstractProductData(InAppProduct inApp, string inAppId, string prefsName, string defaultPrice, string defaultCurrency, Action onPurchaseAction)
        {
            InApp = inApp;
            InAppId = inAppId;
            PrefsName = prefsName;
            DefaultPrice = defaultPrice;
            DefaultCurrency = defaultCurrency;
            OnPurchaseAction = onPurchaseAction;


            // Price and Currency start from the given defaults, PriceInt from 0 and CurrencyCode
            // from an empty string.
            Price = new SerializedPrefsString(string.Format(PricePrefsFormat, PrefsName), DefaultPrice);
            PriceInt = new SerializedPrefsInt(string.Format(PriceIntPrefsFormat, PrefsName), 0);
            Currency = new SerializedPrefsString(string.Format(CurrencyPrefsFormat, PrefsName), DefaultCurrency);
            CurrencyCode = new SerializedPrefsString(string.Format(CurrencyCodePrefsFormat, PrefsName), string.Empty);
        }
        #endregion
    }

    public sealed class ConcumableProductData : AbstractProductData
    {
        #region Constructor
        public ConcumableProductData(InAppProduct inApp, string inAppId, string prefsName, string defaultPrice, string defaultCurrency, Action onPurchaseAction)
            : base(inApp, inAppId, prefsName, defaultPrice, defaultCurrency, onPurchaseAction)
        {
            // ProductType is set in each subclass constructor, since the base constructor never
            // assigns it.
            ProductType = InAppProductType.Consumable;
        }
        #endregion
    }

    public sealed class NonConcumableProductData : AbstractProductData
    {
        #region Const
        /// <summary>
        /// With PrefsName Abc the flag key is Abc_ADD; it defaults to false until ComplitePurchase
        /// sets it.
        /// </summary>
        private const string IsPurcasedPrefsFormat = "{0}_ADD";
        #endregion

        #region Public Variables
        public SerializedPrefsBool IsPurchased;
        #endregion

        #region Constructor
        public NonConcumableProductData(InAppProduct inApp, string inAppId, string prefsName, string defaultPrice, string defaultCurrency, Action onPurchaseAction)
            : base(inApp, inAppId, prefsName, defaultPrice, defaultCurrency, onPurchaseAction)
        {
            ProductType = InAppProductType.NonConsumable;
            IsPurchased = new SerializedPrefsBool(string.Format(IsPurcasedPrefsFormat, PrefsName), false);
        }
        #endregion
    }
}
