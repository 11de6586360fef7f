// Stand-in for the app store's in-app purchase plug-in: no store is reached, and every purchase
// answers unpaid. Only the tests set Paid, to see what the game does with a completed purchase.
using System;
using UnityEngine;

public static class InAppStore
{
    public static bool Paid;

    public static void PurchaseProduct(string productId, Action<string> onPurchaseCompleted)
    {
        Debug.Log("In-app store: " + productId + (Paid ? " purchased" : " not paid"));
        if (Paid)
        {
            onPurchaseCompleted(productId);
        }
    }
}
