using UnityEngine;

/// <summary>
/// Says whether the ads are on: they are until the "remove ads" product is bought.
/// Lives in the boot scene and is kept across scenes.
/// </summary>
public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;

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

    public bool IsAdmobEnabled()
    {
        return !BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB);
    }
}
