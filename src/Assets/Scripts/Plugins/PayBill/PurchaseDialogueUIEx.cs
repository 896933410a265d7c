/*
 * Dialogue panel that offers one product, opens only if that product is not yet bought, and plays
 * a phrase from data_manager while shown. Purchase stops the phrase, subscribes to purchase
 * success and starts the purchase; success for this product closes the dialogue and unsubscribes.
 */
using FenveFen;
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class PurchaseDialogueUIEx : DialoguePanel
{
    /// <summary>
    /// Static, so every instance shares these callbacks; they are raised on close, on blocker click
    /// and when a purchase starts.
    /// </summary>
    public static Callback dialogClosed, purchase;
    private AudioSource src;
    public FenveFen.PurchaseDialogue.DataManager data_manager;
    public BillingManager.Products product = BillingManager.Products.SKU_ADMOB;
    void Awake()
    {
        src = GetComponent<AudioSource>();
        src.loop = false;
        src.playOnAwake = false;
      

    }

    public void OpenDialogue()
    {
        if (!BillingManager.IsProductPurchased(product))
            ShowPannel(true);

    }

    public void CloseDialogue()
    {
        if(dialogClosed!= null)
        {
            dialogClosed();
        }
        BillingManager.OnPurchaseSucceded -= OnPurchaseSucceded;
    }

    public void Purchase()
    {
        if (purchase != null)
        {
            purchase();
        }       
        PlayPhrase(false);
        // This subscription lasts until CloseDialogue removes it.
        BillingManager.OnPurchaseSucceded += OnPurchaseSucceded;
        BillingManager.Instance.Purchase(product);
    }

    void OnPurchaseSucceded(BillingManager.Products product, bool is_consumable)
    {
        if (product == this.product)
        {
            CloseDialogue();
        }
    }

    /// <summary>
    /// A blocker click raises dialogClosed but leaves any purchase subscription in place.
    /// </summary>
    protected override void OnBlockerClick()
    {
        if (dialogClosed != null)
        {
            dialogClosed();
        }
    }

    protected override void ShowPannel(bool param, bool use_tween = true)
    {
        base.ShowPannel(param, use_tween);
        PlayPhrase(param);
    }

    protected override void ActivatePanelObjects(bool param)
    {
        pannel.gameObject.SetActive(param);
    }

    void PlayPhrase(bool play)
    {
        if (play)
        {
            Debug.Log("Play phrase " + data_manager);
            if (data_manager != null)
            {
                var clip = data_manager.GetPhrase();
                if (clip != null)
                {
                    src.clip = clip;


                    // Volume and mute are read from the settings each time a phrase plays, so
                    // setting changes take effect on the next phrase.
                    src.volume = GameSettings.GetSoundsVol();
                    src.mute = !GameSettings.IsSoundsEnabled();

                    Debug.Log("Play phrase " + clip.name);
                    src.Play();

                }
            }
        }
        else
        {

            src.Stop();
        }

    }


}
