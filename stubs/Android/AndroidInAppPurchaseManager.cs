// Stands in for the Android plug-in's Google Play billing: a plain stand-in of a service that is
// not rebuilt. It answers unpaid: setup succeeds, the store serves no products and no purchases,
// and every purchase fails. Only the host's AddTestPurchase gives a purchase that can succeed.
// Answers come on the next frame, as from the real service; the licence key is not checked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    private readonly List<string> _productIds = new List<string>();
    private readonly List<Action> _pendingAnswers = new List<Action>();
    private readonly AndroidInventory _inventory = new AndroidInventory();
    private int _testOrders;

    public static AndroidInAppPurchaseManager Client
    {
        get { return Instance; }
    }

    public AndroidInventory Inventory
    {
        get { return _inventory; }
    }

    public void AddProduct(string sku)
    {
        _productIds.Add(sku);
    }

    public void Connect(string base64Key)
    {
        Debug.Log("AndroidInAppPurchaseManager: connect (billing stand-in, key not checked)");
        Answer(() => Raise(ActionBillingSetupFinished, new BillingResult(true, null, "Setup successful")));
    }

    public void RetrieveProducDetails()
    {
        Debug.Log("AndroidInAppPurchaseManager: details of " + _productIds.Count + " products asked; none served");
        Answer(() => Raise(ActionRetrieveProducsFinished, new BillingResult(true, null, "Inventory refresh done")));
    }

    public void Purchase(string sku)
    {
        var purchase = _inventory.Purchases.Find(p => p.SKU == sku && p.State == GooglePurchaseState.PURCHASED);
        Debug.Log("AndroidInAppPurchaseManager: purchase " + sku + (purchase != null ? ": paid (test)" : ": unpaid"));
        Answer(() => Raise(ActionProductPurchased, purchase != null
            ? new BillingResult(true, purchase, "Purchase successful")
            : new BillingResult(false, null, "Purchase failed: not paid")));
    }

    public void Consume(string sku)
    {
        // Removed on the next frame, like the other answers: callers consume while they list the purchases.
        Answer(() => _inventory.Purchases.RemoveAll(p => p.SKU == sku));
        Debug.Log("AndroidInAppPurchaseManager: consumed " + sku);
    }

    /// <summary>
    /// Host's part: a test's own purchase of sku, owned from now on.
    /// </summary>
    public void AddTestPurchase(string sku)
    {
        _testOrders++;
        _inventory.Purchases.Add(new GooglePurchaseTemplate
        {
            SKU = sku,
            OrderId = "TEST." + _testOrders,
            State = GooglePurchaseState.PURCHASED
        });
    }

    private void Answer(Action answer)
    {
        _pendingAnswers.Add(answer);
    }

    private void Update()
    {
        var answers = _pendingAnswers.ToArray();
        _pendingAnswers.Clear();
        foreach (var answer in answers)
        {
            answer();
        }
    }

    private static void Raise(Action<BillingResult> handlers, BillingResult result)
    {
        if (handlers != null)
        {
            handlers(result);
        }
    }
}
