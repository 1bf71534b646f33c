// Stands in for the Android plug-in's billing answer.
public class BillingResult
{
    public readonly bool isSuccess;
    public readonly GooglePurchaseTemplate purchase;
    public readonly string message;

    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase, string message)
    {
        this.isSuccess = isSuccess;
        this.purchase = purchase;
        this.message = message;
    }
}
