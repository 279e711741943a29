// Plain stand-in of the billing plug-in that InappManager asks (not the plug-in, no store): a
// purchase always answers unpaid; a restore returns the products owned, none unless a test's own
// call marked one owned.
using System.Collections.Generic;
using UnityEngine;

public static class BillingStore
{
    static readonly List<string> owned = new List<string>();

    public static readonly List<string> Purchases = new List<string>();

    static BillingStore()
    {
        UnityHost.Resetting += () =>
        {
            owned.Clear();
            Purchases.Clear();
        };
    }

    // Test control: the player owns this product from an earlier purchase.
    public static void MarkOwned(string productId) { owned.Add(productId); }

    public static bool Purchase(string productId)
    {
        Purchases.Add(productId);
        Debug.Log("billing: purchase of " + productId + " not paid");
        return false;
    }

    public static string[] Restore() { return owned.ToArray(); }
}
