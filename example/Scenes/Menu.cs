/*
 * Builds the boot scene entirely in code. It first creates one object for each game-wide service
 * (controller, scene loader, audio, Google manager, billing, ads, event system), then a camera and
 * a canvas. The canvas holds the audio toggles, a banner panel, the Play button, a remove-ads
 * purchase panel, the Hippi figure, an FPS readout and a loading overlay. Each component is wired
 * by setting its fields or button listeners right after it is made. The purchase panel has to be
 * built before the RemoveAds button that points to it.
 */
using System.Collections.Generic;
using FenveFen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The boot scene: what lives the whole game, and the menu.
public static class Menu
{
    public static void Create()
    {
        Build.Object("MainGameController").Add<MainGameController>();
        Build.Object("SceneLoader").Add<SceneLoader>();
        Build.Object("AudioPlayer").Add<AudioPlayer>();
        Build.Object("ManagerGoogle").Add<ManagerGoogle>();
        Build.Object("BillingManager").Add<BillingManager>();
        Build.Object("AdsManager").Add<AdsManager>();
        Build.Object("EventSystem").Add<EventSystem>();
        Build.Camera();

        Transform canvas = Build.Canvas();
        foreach (AudioToggle.Toggles type in new[] { AudioToggle.Toggles.Sounds, AudioToggle.Toggles.Vibro, AudioToggle.Toggles.Music })
        {
            // Each toggle's x is -300 plus 300 times the enum's integer value, so consecutive
            // values stand 300 apart on the row at height 700.
            GameObject toggle = Build.UI(type.ToString(), canvas, -300f + 300f * (int)type, 700f, typeof(Image), typeof(Toggle));
            toggle.Add<AudioToggle>().ToggleType = type;
            toggle.Add<ButtonClickSound>();
        }
        Build.UI("BannerPanel", canvas, 0f, 0f, typeof(BannerPanelController));
        // The Play button loads the AuntCat scene through GoToSceneButton's target.
        Build.Button("Play", canvas, 0f, -500f, typeof(GoToSceneButton), typeof(ButtonClickSound)).GetComponent<GoToSceneButton>().target = Scenes.AuntCat;

        PanelBuy panel = Build.UI("PanelBuy", canvas, 0f, 0f, typeof(PanelBuy), typeof(AudioSource)).GetComponent<PanelBuy>();
        panel.source = panel.GetComponent<AudioSource>();
        panel.audio = Assets.Phrases("Remove ads");
        panel.pannel = Build.UI("Pannel", panel.transform, 0f, 0f).GetComponent<RectTransform>();
        // The inner panel starts at zero scale, so its Close and Buy buttons stay invisible until
        // something scales it up.
        panel.pannel.localScale = Vector3.zero;
        Build.Button("Close", panel.pannel, 400f, 300f).onClick.AddListener(panel.On_Close);
        Button buy = Build.Button("Buy", panel.pannel, 0f, -300f);
        buy.onClick.AddListener(panel.On_Buy);
        foreach (string part in new[] { "Icon", "Label", "Price" })
            Build.UI(part, buy.transform, 0f, 0f, typeof(Image));
        PurchaseController remove = Build.Button("RemoveAds", canvas, 400f, -800f, typeof(PurchaseController)).GetComponent<PurchaseController>();
        remove.panelBuy = panel;
        // Only the Buy button is listed, so it is the single buy option the purchase controller
        // knows.
        remove.buttonsBuy = new List<GameObject> { buy.gameObject };
        // Tapping RemoveAds calls ShowPanel on the controller, which holds the PanelBuy set just
        // above.
        remove.GetComponent<Button>().onClick.AddListener(remove.ShowPanel);

        GameObject hippi = Build.Object("Hippi", null, 0f, 0f, typeof(Animator));
        Build.Sprite(hippi, "hippi");
        hippi.Add<HippiMenuController>();

        Build.UI("FPS", canvas, -400f, 900f, typeof(ShowFPS));
        GameObject loading = Build.UI("Loading", canvas, 0f, 0f, typeof(FadeContentEnabler));
        Build.UI("LoadingImage", loading.transform, 0f, 0f, typeof(Image));
        Build.Object("DrawLine", null, 0f, 0f, typeof(LineRenderer)).Add<DrawLine>().stars_1 = World.Asset(() => Build.Object("Stars", null, 0f, 0f, typeof(ParticleSystem))).GetComponent<ParticleSystem>();
    }
}
