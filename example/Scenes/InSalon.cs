/*
 * Builds the salon scene: camera, EventSystem, scene controllers, and a canvas with a scrolling
 * bar of tool buttons, arrows, page points and the OK, Screenshot and Restart buttons. It adds the
 * colour panel and three accessory panel prefabs, and hands ComponentsController its prefabs and
 * tuning numbers. Controllers are wired by direct assignment or by Set with a field name, so the
 * name arrays must match the controllers' fields. The parallel arrays must also keep one length:
 * Tools and toolFields both hold 15 entries.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The salon: the client in the chair, the tool bar at the bottom, the colour and accessory panels.
public static class InSalon
{
    // The tool buttons in the bar's order, with the InstrumentButtonsController fields that hold them.
    public static readonly string[] Tools = { "Foam", "Wash", "Towel", "Dry", "Comb", "Cut", "Shave", "Grow", "Screw", "Straight", "Paint", "Elixir", "BusiCravats", "HatsBants", "Glasses" };
    /// <summary>
    /// Parallel to Tools index by index: Tools[0] "Foam" goes to _foamButton.
    /// </summary>
    static readonly string[] toolFields = { "_foamButton", "_washButton", "_towelButton", "_dryButton", "_combButton", "_cutButton", "_shaveButton", "_growButton", "_screwButton", "_straightButton", "_paintButton", "_elixirButton", "_busiCravats", "_hatsBants", "_glasses" };
    /// <summary>
    /// Each name is a ColourPanelController field; its button is named without the underscore, so
    /// "_red" makes "red".
    /// </summary>
    static readonly string[] colours = { "_red", "_magenta", "_orange", "_yellow", "_green", "_blue", "_darkBlue", "_violet", "_broun", "_dark", "_white" };

    public static void Create()
    {
        Build.Camera();
        Build.Object("EventSystem").Add<EventSystem>();
        Build.Object("RandomCharacterSelectionInSalon").Add<RandomCharacterSelectionInSalon>();
        ComponentsController components = Build.Object("ComponentsController").Add<ComponentsController>();
        InSalonSceneController salon = Build.Object("InSalonSceneController").Add<InSalonSceneController>();

        salon.endPos = Build.Object("EndPos", null, 5f, -5.6f);
        salon.light = Build.Object("Light", null, -3f, 6f);
        salon.light2 = Build.Object("Light2", null, 3f, 6f);
        // Both lights start inactive.
        salon.light.SetActive(false);
        salon.light2.SetActive(false);
        salon.explosionPrefab = Assets.Explosion;
        GameObject stars = Build.Object("Stars", null, 0f, 0f, typeof(ParticleSystem));

        Transform canvas = Build.Canvas();
        GameObject bar = Build.UI("Bar", canvas, 0f, -820f, typeof(ScrollRect));
        GameObject panel = Build.UI("Panel", bar.transform, 0f, 0f);
        InstrumentButtonsController instruments = Build.Object("InstrumentButtonsController").Add<InstrumentButtonsController>();
        GameObject[] buttons = new GameObject[Tools.Length];
        for (int i = 0; i < Tools.Length; i++)
        {
            // Buttons sit 200 apart from x -300, so Foam is at -300 and Glasses, index 14, at
            // 2500, far past the screen's edge; the bar has to scroll.
            Button button = Build.Button(Tools[i], panel.transform, -300f + 200f * i, 0f, typeof(Animator));
            instruments.Set(toolFields[i], button);
            buttons[i] = button.gameObject;
            // Indexes 12 to 14 are the accessory buttons; the same three are handed to
            // salon.buttonsAccesories below.
            if (i >= 12)
            {
                Build.UI("Icon", button.transform, 0f, 0f, typeof(Image));
                Build.UI("IconShadow", button.transform, 0f, 0f, typeof(Image));
                button.gameObject.Add<ButtonsAccesoryDown>();
            }
        }

        ScrollingController scrolling = Build.Object("ScrollingController").Add<ScrollingController>();
        scrolling.panel = (RectTransform)panel.transform;
        // The centre mark sits at -300, where the first button is.
        scrolling.center = (RectTransform)Build.UI("Center", bar.transform, -300f, 0f).transform;
        scrolling.buttons = buttons;
        scrolling.scroll = bar.GetComponent<ScrollRect>();
        scrolling.scroll.content = scrolling.panel;
        Build.DragTrigger(bar, scrolling.StartDrag, scrolling.EndDrag);
        Button right = Build.Button("Right", canvas, 480f, -820f);
        Button left = Build.Button("Left", canvas, -480f, -820f);
        right.onClick.AddListener(scrolling.ToRightScrollTap);
        left.onClick.AddListener(scrolling.ToLeftScrollTap);
        scrolling.btnRight = right.gameObject;
        scrolling.btnLeft = left.gameObject;
        for (int i = 0; i < 4; i++)
            scrolling.points.Add(Build.UI("Point" + i, canvas, -90f + 60f * i, -920f, typeof(Image)).GetComponent<Image>());
        // Four page points at x -90, -30, 30 and 90, all starting grey.
        scrolling.points.ForEach(point => point.color = new Color(0.5f, 0.5f, 0.5f));

        Button ok = Build.Button("OK", canvas, 430f, 850f);
        ok.onClick.AddListener(salon.FinishLevel);
        Build.Button("Screenshot", canvas, -430f, 700f).onClick.AddListener(salon.ScreenShort);
        Build.Button("Restart", canvas, -430f, 850f, typeof(RestartLevelButton));
        instruments._right = right;
        instruments._left = left;
        instruments._OK = ok;
        salon.btnFinish = ok.transform;
        // Four slots at the x of the first four buttons.
        salon.array = Enumerable.Range(0, 4).Select(i => Build.UI("Slot" + i, bar.transform, -300f + 200f * i, 0f).transform).ToArray();
        // Two transforms: a point at x 300 on the bar and the OK button.
        salon.array2 = new[] { Build.UI("SwipeFrom", bar.transform, 300f, 0f).transform, ok.transform };
        salon.buttonsAccesories = buttons.Skip(12).ToList();
        salon.imgCravats = Assets.Sprite("cravats");
        salon.imgHats = Assets.Sprite("hats");
        salon.imgGlassesBoys = Assets.Sprite("glasses boys");
        salon.imgBusi = Assets.Sprite("busi");
        salon.imgBants = Assets.Sprite("bants");
        salon.imgGlassesGirls = Assets.Sprite("glasses girls");

        // Parent for the accessory panels, at the bar's height.
        GameObject panels = Build.UI("Panels", canvas, 0f, -820f);
        instruments.panelsParent = panels.transform;
        // The tags Busi, Bant and Glasses match Characters.AccessoryKinds, the tags on the
        // client's drop areas.
        instruments.scrollBusiPanel = AccessoryPanel("BusiPanel", typeof(BusiCravatsPanelController), "Busi");
        instruments.scrollBantsPanel = AccessoryPanel("BantsPanel", typeof(BantsHatsPanelController), "Bant");
        instruments.scrollGlassesPanel = AccessoryPanel("GlassesPanel", typeof(GlassesPanelController), "Glasses");
        instruments.colorPanel = Build.UI("ColourPanel", canvas, 0f, 600f, typeof(Animator));
        ColourPanelController colourPanel = instruments.colorPanel.Add<ColourPanelController>();
        colourPanel.animation = instruments.colorPanel.GetComponent<Animator>();
        GameObject colourScroll = Build.UI("ColourScroll", instruments.colorPanel.transform, 0f, 0f, typeof(ScrollRect));
        GameObject strip = Build.UI("Colours", colourScroll.transform, 0f, 0f);
        // Colour buttons 100 apart from x -500: red at -500 and white, index 10, at 500;
        // ColourCenter sits at -500 to match.
        for (int i = 0; i < colours.Length; i++)
            colourPanel.Set(colours[i], Build.Button(colours[i].Substring(1), strip.transform, -500f + 100f * i, 0f));
        ScrollingColourController colourScrolling = colourScroll.Add<ScrollingColourController>();
        colourScrolling.panel = (RectTransform)strip.transform;
        colourScrolling.center = (RectTransform)Build.UI("ColourCenter", colourScroll.transform, -500f, 0f).transform;
        // Taken from the strip's children, so they follow the colours order.
        colourScrolling.buttons = strip.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        colourScrolling.scroll = colourScroll.GetComponent<ScrollRect>();
        colourScrolling.scroll.content = colourScrolling.panel;
        Build.DragTrigger(colourScroll, colourScrolling.StartDrag, colourScrolling.EndDrag);
        Button colourRight = Build.Button("ColourRight", instruments.colorPanel.transform, 600f, 0f);
        Button colourLeft = Build.Button("ColourLeft", instruments.colorPanel.transform, -600f, 0f);
        colourRight.onClick.AddListener(colourScrolling.ToRightScrollTap);
        colourLeft.onClick.AddListener(colourScrolling.ToLeftScrollTap);
        colourScrolling.btnRight = colourRight.gameObject;
        colourScrolling.btnLeft = colourLeft.gameObject;

        GameObject accessory = Build.UI("Accessory", canvas, 0f, 0f, typeof(Image));
        // The accessory image starts hidden.
        accessory.GetComponent<Image>().enabled = false;
        components.Accessory = accessory;
        components.Stars = stars.GetComponent<ParticleSystem>();
        components.HairPart = Assets.HairPart;
        components.foamBrefab = Assets.Foam;
        components.Dryer = World.Asset(() => Build.Object("Dryer", null, 0f, 0f, typeof(SpriteRenderer)));
        components.Wind = World.Asset(() => Build.Object("Wind", null, 0f, 0f, typeof(SpriteRenderer)));
        components.Shower = World.Asset(() => Build.Object("Shower", null, 0f, 0f, typeof(SpriteRenderer)));
        // The Line field gets an object named Scissors.
        components.Line = World.Asset(() => Build.Object("Scissors", null, 0f, 0f, typeof(SpriteRenderer)));
        components.Dust = World.Asset(() => Build.Object("Dust", null, 0f, 0f, typeof(ParticleSystem)));
        components._minLength = 0.05f;
        // The longest length equals the 1.5 height of the curl sprite.
        components._maxLength = 1.5f;
        components._growingSpeed = 0.05f;
        components._cutSpeed = 0.1f;
        components._rotationSpeed = 0.1f;
        // Same size and bottom pivot as Assets.Curl, so swapping sprites keeps a curl's root in
        // place.
        components._stragihtCurlSprite = Assets.Sprite("straight curl", 0.4f, 1.5f, 0.5f, 0f);
        components._screwedCurlSprite = Assets.Sprite("screwed curl", 0.4f, 1.5f, 0.5f, 0f);
    }

    // A panel of three ties, bows or glasses to pick, tagged with the kind the client wears them as.
    static GameObject AccessoryPanel(string name, Type controller, string tag)
    {
        // A prefab built through World.Asset: three items 200 apart at x -200, 0 and 200, each
        // tagged and given Icon, IconShadow and an AccessoryController, with a scrollbar 120
        // below.
        return World.Asset(() =>
        {
            GameObject panel = Build.UI(name, null, 0f, 0f, typeof(Animator));
            GameObject items = Build.UI("Items", panel.transform, 0f, 0f);
            ScrollingScrollBarController scrolling = panel.Add<ScrollingScrollBarController>();
            scrolling.scrollBar = Build.UI("Scrollbar", panel.transform, 0f, -120f, typeof(Scrollbar)).GetComponent<Scrollbar>();
            scrolling.panel = (RectTransform)items.transform;
            for (int i = 0; i < 3; i++)
            {
                GameObject item = Build.UI(tag + " " + i, items.transform, -200f + 200f * i, 0f);
                item.tag = tag;
                Build.UI("Icon", item.transform, 0f, 0f, typeof(Image));
                Build.UI("IconShadow", item.transform, 0f, 0f, typeof(Image));
                item.Add<AccessoryController>();
            }
            // The reflected controller gets its childHolder and animation fields by name, so any
            // type passed in needs both.
            panel.AddComponent(controller).Set("childHolder", items.transform).Set("animation", panel.GetComponent<Animator>());
            return panel;
        });
    }
}
