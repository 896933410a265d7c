// Stand-in for the studio's billing service (in-app purchases): nothing is ever bought here; only a test may mark a product bought.
using System.Collections.Generic;
using UnityEngine;

public class BillingManager : MonoBehaviour
{
    public enum Products
    {
        SKU_ADMOB
    }

    public static BillingManager Instance;

    public static event System.Action<Products, bool> OnPurchaseSucceded;   // product, is_consumable

    private static List<Products> purchased = new List<Products>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Asks for the purchase; the stand-in has no store, so the product stays unpaid
    /// </summary>
    public void Purchase(Products product)
    {
        Debug.Log("BillingManager: purchase of " + product + " asked, not paid");
    }

    public static bool IsProductPurchased(Products product)
    {
        return purchased.Contains(product);
    }

    /// <summary>
    /// For tests only: marks the product bought (raising OnPurchaseSucceded) or not bought
    /// </summary>
    public static void SetPurchasedForTest(Products product, bool is_purchased)
    {
        purchased.Remove(product);
        if (is_purchased)
        {
            purchased.Add(product);
            if (OnPurchaseSucceded != null)
            {
                OnPurchaseSucceded(product, false);
            }
        }
    }
}
