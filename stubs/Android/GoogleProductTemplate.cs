// Stands in for the Android plug-in's product details from the store.
public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice;
    public long PriceAmountMicros;
    public string PriceCurrencyCode;
}
