// Stand-in for the platform store (in-app purchases through Google Play): no payment can be made here, so
// every purchase answers unpaid.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        public static void InitiatePurchase(string productId, Action<string> onFailed)
        {
            Debug.Log("Store: purchase of " + productId + " opened");
            onFailed("unpaid");
        }
    }
}
