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
            GameObject toggle = Build.UI(type.ToString(), canvas, -300f + 300f * (int)type, 700f, typeof(Image), typeof(Toggle));
            toggle.Add<AudioToggle>().ToggleType = type;
            toggle.Add<ButtonClickSound>();
        }
        Build.UI("BannerPanel", canvas, 0f, 0f, typeof(BannerPanelController));
        Build.Button("Play", canvas, 0f, -500f, typeof(GoToSceneButton), typeof(ButtonClickSound)).GetComponent<GoToSceneButton>().target = Scenes.AuntCat;

        GameObject hippi = Build.Object("Hippi", null, 0f, 0f, typeof(Animator));
        Build.Sprite(hippi, "hippi");
        hippi.Add<HippiMenuController>();
    }
}
