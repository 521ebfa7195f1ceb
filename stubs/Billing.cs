// Stand-in for the in-app billing plug-in. It answers unpaid: no purchase ever completes on its own, so the
// listener's PurchaseSuccessful is only ever called by the store, never by this stand-in.
using UnityEngine;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string id);
    }

    public static class AndroidInAppPurchases
    {
        public static void PurchaseItem(string id, IinAppPurchaseEvents listener)
        {
            Debug.Log("PurchaseItem " + id + ": not paid");
        }
    }
}
