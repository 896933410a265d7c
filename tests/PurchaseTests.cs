/*
 * Tests the purchase dialog. It opens in the language of the current UI culture. Leaving through
 * Blocker, Close or an unpaid Buy always returns to OutSalon. The remove-ads panel pauses time and
 * sound until it is closed, and a purchased flag disables its controls and hides the offer.
 */
using System.Globalization;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void TheDialogOpensInThePlayersLanguageAndTheBlockerCloseOrUnpaidBuyEachGoOn()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        // The culture is Russian only while booting, so the first dialog plays the Russian prompt.
        Play.Boot("scene PurchaseScene\nwait 0.3");
        // Restoring the culture makes the later reopenings use English. It also keeps other tests
        // from inheriting Russian.
        CultureInfo.CurrentUICulture = culture;
        Assert.Equal(Vector3.one, Host.Find("Pannel").transform.localScale);
        foreach (string way in new[] { "Blocker", "Close", "Buy" })
            Host.Play("click " + way + "\nwait 0.1\nscene PurchaseScene\nwait 0.3");
        // The unpaid Buy is logged as asked but not paid, then leads to OutSalon just like the
        // other two ways out.
        Play.InOrder("[sound] Purchase Russian", "[scene] OutSalon", "[sound] Purchase English", "[scene] OutSalon", "purchase of SKU_ADMOB asked, not paid", "[scene] OutSalon");
        // None of the three exits changes countClientToCompare from 20, and the product stays
        // unpurchased.
        Assert.Equal(20, MainGameController.Instance.countClientToCompare);
        Assert.False(BillingManager.IsProductPurchased(BillingManager.Products.SKU_ADMOB));
        Play.NoErrors();
    }

    [Fact]
    public void TheBuyPanelPausesTheGameTillCloseOrBuyAndAMarkedPurchaseLocksItsButtonsAndSkipsTheOffer()
    {
        // A looping Hippi sound is started so the test can observe that the panel pauses audio.
        Play.Boot("event Hippi SayXixixi");
        PrototypeHelpers.ChangeLevel(Scenes.Menu, 0.4f);
        Host.Play("click RemoveAds\nwait 1");
        // The open panel sets timeScale to 0 and stops the sound.
        Assert.True(Time.timeScale == 0f && !AudioPlayer.Instance.IsSoundPlaying("hippiXixixi"));
        Host.Play("click Close\nwait 0.3");
        Assert.True(Time.timeScale == 1f && AudioPlayer.Instance.IsSoundPlaying("hippiXixixi"));
        Host.Play("click RemoveAds\nwait 0.3\nclick Buy\nwait 0.3");
        // An unpaid Buy also resumes time, the same as Close.
        Assert.Equal(1f, Time.timeScale);
        Host.Play("click RemoveAds\nwait 0.3");
        // After each close, the panel reopens at full scale.
        Assert.Equal(Vector3.one, Host.Find("Pannel").transform.localScale);
        Host.Play("click Close\nwait 0.3\nclick RemoveAds\nwait 0.3");
        Assert.Equal(Vector3.one, Host.Find("Pannel").transform.localScale);
        Host.Play("click Close\nwait 0.3");
        Play.InOrder("[sound] Remove ads English", "[scene] Menu", "[sound] Remove ads English", "asked, not paid", "[sound] Remove ads English", "[sound] Remove ads English");
        try
        {
            BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, true);
            // Once the product is marked purchased, the price image and the Buy button are
            // disabled.
            Assert.False(Host.Find("Price").GetComponent<Image>().enabled || Host.Find("Buy").GetComponent<Button>().enabled);
            Host.Play("scene PurchaseScene\nwait 0.3");
            Assert.False(Host.Find("Pannel").activeSelf);
            Host.Play("scene Menu\nwait 0.1");
            Assert.False(Host.Find("RemoveAds").activeSelf);
        }
        finally
        {
            // The flag is reset in finally so later tests see the product as unpurchased.
            BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, false);
        }
        Play.NoErrors();
    }
}
