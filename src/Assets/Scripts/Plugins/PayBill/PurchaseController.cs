/*
 * Shows or hides itself according to whether AdMob is enabled, and opens the purchase panel on
 * click. It tracks panel visibility through PanelBuy.panelShow and, after any successful purchase,
 * reads the AdMob state again to unlock or relock the buy buttons and raise the matching static
 * event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour
{
    public PanelBuy panelBuy;

    public List<GameObject> buttonsBuy;

    public delegate void Callback();
    public static event Callback OnButtonBuyLocationClicked;
    public static event Callback LocationBuySuccesfull;
    public static event Callback LocationCancelledSuccesfull;

    bool panelShowed;
    /// <summary>
    /// Subscribed in Awake and removed in OnDestroy, so the handlers stay attached while this
    /// object is inactive.
    /// </summary>
    private void Awake()
    {
        BillingManager.OnPurchaseSucceded += OnPurchaseSucceded;
        PanelBuy.panelShow += OnPanelShow;
    }
    void Start()
    {
        EnableDisableButton(ManagerGoogle.Instance.IsAdmobEnabled());
      
    }

    private void OnDestroy()
    {
        BillingManager.OnPurchaseSucceded -= OnPurchaseSucceded;
        PanelBuy.panelShow -= OnPanelShow;
    }

    void OnPanelShow(bool show)
    {
        panelShowed = show;
    }

    void OnPurchaseSucceded(BillingManager.Products product, bool is_consumable)
    {
        OnBuyADS(ManagerGoogle.Instance.IsAdmobEnabled());
    }
    private void OnMouseDown()
    {
        panelBuy.ShowPannel(true);
    }

    void DisableButton()
    {
        gameObject.SetActive(false);
    }

    void EnableButton()
    {
        gameObject.SetActive(true);
    }

    void EnableDisableButton(bool res)
    {
        gameObject.SetActive(res);
    }

    public void ShowPanel()
    {
        // Toggles from the last state reported by panelShow, so it stays in step when the panel
        // closes itself.
        panelShowed = !panelShowed;
        panelBuy.ShowPannel(panelShowed);

    }

    void OnBuyADS(bool res)
    {
        // When AdMob is disabled the level is marked bought, each button's third child image is
        // hidden, an AccessoryController is added and the Button is disabled; the other branch
        // reverses each step.
        if (res == false)
        {
            MainGameController.Instance.levelBought = true;
            if (LocationBuySuccesfull != null)
            {
                LocationBuySuccesfull();
            }
            foreach (GameObject obj in buttonsBuy)
            {
                obj.gameObject.transform.GetChild(2).gameObject.GetComponent<Image>().enabled = false;
                obj.gameObject.AddComponent<AccessoryController>();
                obj.gameObject.GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            MainGameController.Instance.levelBought = false;
            if (LocationCancelledSuccesfull != null)
            {
                LocationCancelledSuccesfull();
            }
            foreach (GameObject obj in buttonsBuy)
            {
                obj.gameObject.transform.GetChild(2).gameObject.GetComponent<Image>().enabled = true;
                // Removes the AccessoryController only if one exists, so relocking buttons that
                // were never unlocked does no harm.
                if(obj.gameObject.GetComponent<AccessoryController>())
                {
                    Destroy(obj.gameObject.GetComponent<AccessoryController>());
                }
                obj.gameObject.GetComponent<Button>().enabled = true;
            }
        }

    }
}
