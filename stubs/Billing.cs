// Stands in for the app store's in-app billing service: buying a product by sku and restoring what
// was bought. It prints what the store would do and answers on the next frame. Nothing is paid here:
// a purchase fails and a restore finds nothing, unless a test has called SetPaidForTests(true).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
    private static bool paid;
    private static List<string> bought = new List<string>();

    /// <summary>
    /// For tests only: a fresh store account on which purchases are paid or not.
    /// </summary>
    public static void SetPaidForTests(bool isPaid)
    {
        paid = isPaid;
        bought.Clear();
    }

    /// <summary>
    /// onResult gets the sku and whether it was paid.
    /// </summary>
    public static void Purchase(string sku, Action<string, bool> onResult)
    {
        Engine.Print("Billing: purchase " + sku);
        bool success = paid;
        Engine.Later(() =>
        {
            Engine.Print("Billing: " + sku + (success ? " paid" : " not paid"));
            if (success)
            {
                bought.Add(sku);
            }
            onResult(sku, success);
        });
    }

    /// <summary>
    /// onResult gets the skus bought so far.
    /// </summary>
    public static void RestorePurchases(Action<string[]> onResult)
    {
        Engine.Print("Billing: restore purchases");
        Engine.Later(() =>
        {
            string[] skus = bought.ToArray();
            Engine.Print("Billing: restored " + skus.Length + " purchase(s)");
            onResult(skus);
        });
    }
}
