// Stands in for the Android plug-in's record of a purchase.
public class GooglePurchaseTemplate
{
    public string SKU;
    public string OrderId;
    public GooglePurchaseState State;
}
