// Stands in for the Android plug-in's inventory: the products and purchases the store reported.
using System.Collections.Generic;

public class AndroidInventory
{
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}
