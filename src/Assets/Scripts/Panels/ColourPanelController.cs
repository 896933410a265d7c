/*
 * Holds the chosen paint colour in one public static field and sets it from a palette of eleven
 * buttons. Awake wires each button to store its colour and call ResetTimer from the base panel
 * class, and Start later resets the colour to white. While enabled, the panel listens to two
 * InstrumentButtonsController events so that other controls can open it, with or without the base
 * class's show event.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Class for ColourPanelController.
/// <para>This class manages the color panel and the selection event for different colors.</para>
/// </summary>
public class ColourPanelController : APanelController
{
    #region Public Static ColorsField

    /// <summary>
    /// Static, so every instance shares it and it is not reset on disable; the last pick stays
    /// until Start or another click changes it.
    /// </summary>
    public static Color colour;

    #endregion

    #region Serialized Fields

    /// <summary>
    /// Awake adds a listener to each of the eleven buttons without a null check, so every button
    /// must be assigned in the Inspector.
    /// </summary>
    [SerializeField]
    private Button _red;
    [SerializeField]
    private Button _magenta;
    [SerializeField]
    private Button _orange;
    [SerializeField]
    private Button _yellow;
    [SerializeField]
    private Button _green;
    [SerializeField]
    private Button _blue;
    [SerializeField]
    private Button _darkBlue;
    [SerializeField]
    private Button _violet;
    [SerializeField]
    private Button _broun;
    [SerializeField]
    private Button _dark;
    [SerializeField]
    private Button _white;

    #endregion

    #region UnityMethods

    /// <summary>
    /// <para>Change color to white after loading scene.</para>
    /// </summary>
    private void Start()
    {
        colour = Color.white;
    }

    /// <summary>
    /// <para>Subscribing events to button.</para>
    /// </summary>
    private void Awake()
    {
        _red.onClick.AddListener(delegate
        {
            colour = Color.red;
            // Every handler stores its colour first and then calls ResetTimer.
            ResetTimer();
        });

        _magenta.onClick.AddListener(delegate
        {
            colour = Color.magenta;
            ResetTimer();
        });
        _green.onClick.AddListener(delegate
        {
            colour = Color.green;
            ResetTimer();
        });

        _blue.onClick.AddListener(delegate
        {
            //lightblue
            colour = new Color(0f, 191/255f, 1f);
            ResetTimer();
        });

        _broun.onClick.AddListener(delegate
        {
            colour = new Color(0.33f, 0.25f, 0.13f);
            ResetTimer();
        });

        _yellow.onClick.AddListener(delegate
        {
            colour = Color.yellow;
            ResetTimer();
        });
        _dark.onClick.AddListener(delegate
        {
            colour = Color.black;
            ResetTimer();
        });
        _white.onClick.AddListener(delegate
        {
            colour = Color.white;
            ResetTimer();
        });
        _orange.onClick.AddListener(delegate
        {
            // Components are 0 to 1 floats: 255/255 = 1, 133/255 ≈ 0.52 and 41/255 ≈ 0.16.
            colour = new Color(255 / 255f, 133f / 255f, 41f / 255f);
            ResetTimer();
        });
        _darkBlue.onClick.AddListener(delegate
        {
            // The dark blue button gets Unity's pure blue (0, 0, 1).
            colour = Color.blue;
            ResetTimer();
        });

        _violet.onClick.AddListener(delegate
        {
            colour = new Color(156 / 255f, 0f, 1f);
            ResetTimer();
        });
    }

   /// <summary>
   /// <para>Subscribe colour panel on calling by another panels</para>
   /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        // OnDisable removes these same handlers, so each enable adds only one subscription and
        // handlers do not stack when the panel is toggled.
        InstrumentButtonsController.buttonPressedColor += base.ShowPanel;
        InstrumentButtonsController.buttonPressed += base.ShowPanelWithoutEvent;
    }

    /// <summary>
    /// <para>Unsubscribe colour panel on calling by another panels</para>
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        InstrumentButtonsController.buttonPressedColor -= base.ShowPanel;
        InstrumentButtonsController.buttonPressed -= base.ShowPanelWithoutEvent;
    }

    #endregion
}
