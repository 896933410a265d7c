using UnityEngine;

/// <summary>
/// Says whether the ads are on: they are until the "remove ads" product is bought.
/// Starts the ads at boot and stops them once that product is bought.
/// Lives in the boot scene and is kept across scenes.
/// </summary>
public class ManagerGoogle : MonoBehaviour
{
    public static ManagerGoogle Instance;

    private void Awake()
    {
        BillingManager.OnPurchaseSucceded += OnPurchaseSucceded;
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

    private void Start()
    {
        if (AdsInterop.OnInitialiseAds != null)
        {
            AdsInterop.OnInitialiseAds(IsAdmobEnabled(), true, true);   // a children's game: child-directed, for families
        }
    }

    private void OnDestroy()
    {
        BillingManager.OnPurchaseSucceded -= OnPurchaseSucceded;
    }

    void OnPurchaseSucceded(BillingManager.Products product, bool is_consumable)
    {
        if (product == BillingManager.Products.SKU_ADMOB && AdsInterop.OnDisableAds != null)
        {
            AdsInterop.OnDisableAds();
        }
    }

    public bool IsAdmobEnabled()
    {
        return !BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB);
    }
}
