// Stand-in for the app store (not rebuilt). It answers unpaid: a purchase credits nothing and
// logs why.
using UnityEngine;

public class InAppPurchaseMain
{
    public static InAppPurchaseMain Instance { get; set; } = new InAppPurchaseMain();

    public virtual void BuyItemInApp(string sku)
    {
        Debug.Log("Store: " + sku + " not bought, the store stand-in takes no payment");
    }
}
