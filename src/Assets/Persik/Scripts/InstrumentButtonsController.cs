/*
 * Drives the salon's tool and accessory button bar. Each click switches MainGameController's mode,
 * sets that button's Animator to Pressed, returns every other button to Normal and interactable,
 * and broadcasts the choice through static events. The paint button and the three accessory
 * buttons act as toggles backed by private bool flags, and the accessory buttons create their
 * scroll panels from prefabs on first use. Other controllers drive it back through static events
 * for scrolling, panel hiding, level end and button activation. On a first run before the tutorial
 * it plays a timed demonstration coroutine that taps through the buttons in list order and records
 * in PlayerPrefs that it ran.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstrumentButtonsController : MonoBehaviour {

    /// <summary>
    /// Parent the accessory panel clones are placed under; their local scale and anchored position
    /// are set relative to it.
    /// </summary>
    public Transform panelsParent;
    /// <summary>
    /// These three are prefabs: each is cloned into the matching Inst field on first press, and the
    /// clones are what DeactivatePanels destroys.
    /// </summary>
    public GameObject scrollGlassesPanel;
    public GameObject scrollBantsPanel;
    public GameObject scrollBusiPanel;
    /// <summary>
    /// A scene object that the paint button shows, not a clone; DeactivatePanels hides it.
    /// </summary>
    public GameObject colorPanel;
    /// <summary>
    /// Rebuilt in Awake, so anything assigned in the Inspector is discarded; its order fixes the
    /// indices Demonstrate uses.
    /// </summary>
    public List<Button> buttons;

    public Button _growButton;
    public Button _cutButton;
    public Button _paintButton;
    public Button _shaveButton;
    public Button _washButton;
    public Button _straightButton;
    public Button _screwButton;
    public Button _dryButton;
    public Button _combButton;
    public Button _towelButton;
    public Button _foamButton;
    public Button _elixirButton;
    public Button _busiCravats;
    public Button _hatsBants;
    public Button _glasses;

    /// <summary>
    /// The arrow and OK buttons are not in the list, so only DeactivateAllButtons and
    /// ActivateAllButtons change them; press handlers and resets never touch them.
    /// </summary>
    public Button _right;
    public Button _left;
    public Button _OK;

    /// <summary>
    /// Null until the matching accessory button is first pressed. The null check before Instantiate
    /// keeps one clone per panel, and a destroyed clone compares equal to null, so the next press
    /// makes a new one.
    /// </summary>
    private GameObject scrollGlassesPanelInst;
    private GameObject scrollBantsPanelInst;
    private GameObject scrollBusiPanelInst;

    /// <summary>
    /// Read from PlayerPrefs in Start; while it is false, every press also raises
    /// buttonPressedType.
    /// </summary>
    private bool demonstrateDone = false;

    /// <summary>
    /// Toggle states: each press of the matching button flips one, and OnHideAccessoryPanel(false)
    /// clears the colour and accessory flags together.
    /// </summary>
    private bool showColourPanel;
    private bool showAccesoryBusi;
    private bool showAccesoryBants;
    private bool showAccesoryGlasses;
    private bool upElixir;
    private bool buttonUp;

    /// <summary>
    /// Sound name passed to AudioPlayer by every handler, always as a Stop followed by a Play.
    /// </summary>
    private string showHide = "poyavlenie ikonok";

    /// <summary>
    /// The events are static, so subscribers need no reference to this component; handlers check
    /// for null before raising because an event with no subscribers is null.
    /// </summary>
    public static event Callback playPhrase;
    public static event CallbackBool buttonPressed;
    public static event CallbackBool buttonPressedColor;
    public static event CallbackBool buttonPressedBants;
    public static event CallbackBool buttonPressedBusi;
    public static event CallbackBool buttonPressedGlasses;
    /// <summary>
    /// Raised with the chosen Instruments value, but only while demonstrateDone is false.
    /// </summary>
    public static event CallbackButton buttonPressedType;
    public static event Callback pressedElixir;
    public static event Callback hideAllPanels;
    public static event Callback resetTimerHidePanel;

    /// <summary>
    /// These subscriptions are on static events, so OnDisable must remove them; otherwise the
    /// events keep a reference to this component after it is destroyed and keep calling its
    /// handlers.
    /// </summary>
    private void OnEnable()
    {
        ScrollingController.startScroll += DownAllButtons;
        APanelController.panelShowed += OnHideAccessoryPanel;
        InSalonSceneController.levelFinished += DeactivateAllButtons;
        InSalonSceneController.activateButtons += ActivateAllButtons;
    }

    private void OnDisable()
    {
        ScrollingController.startScroll -= DownAllButtons;
        APanelController.panelShowed -= OnHideAccessoryPanel;
        InSalonSceneController.levelFinished -= DeactivateAllButtons;
        InSalonSceneController.activateButtons -= ActivateAllButtons;
    }

    void Awake()
    {
        // Starts the list empty so the Add calls below define its full contents and order.
        buttons = new List<Button>();

        // Plain tool buttons go through OnButtonPressed with no colour panel and iteractable
        // false, so the pressed button stays locked until another one is pressed. Cut, straighten,
        // screw and comb also raise playPhrase afterwards.
        _growButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_GROWING, Instruments.grow, false, _growButton, false); });
        _cutButton.onClick.AddListener(() => 
        {
            OnButtonPressed(Mode.MODE_CUTTING, Instruments.scissors, false, _cutButton, false);
            if(playPhrase != null)
            {
                playPhrase();
            }
        });
        // Paint is a toggle with its own handler and mode, and it raises playPhrase after the
        // handler.
        _paintButton.onClick.AddListener(() => { OnButtonPressedColor(_paintButton);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _shaveButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_SHAVING, Instruments.shawe, false, _shaveButton, false); });
        _washButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_WASHING, Instruments.shower, false, _washButton, false); });
        _straightButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_STRAIGHTENING, Instruments.straight, false, _straightButton, false);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _screwButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_SCREWING, Instruments.screw, false, _screwButton, false);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _dryButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_DRYING, Instruments.dryer, false, _dryButton, false); });
        _combButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_COMB, Instruments.comb, false, _combButton, false);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _towelButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_TOWEL, Instruments.towel, false, _towelButton, false); });
        _foamButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_FOAM, Instruments.shampoo, false, _foamButton, false); });
        // Elixir takes the ordinary OnButtonPressed path with MODE_ELIXIR.
        _elixirButton.onClick.AddListener(() => { OnButtonPressed(Mode.MODE_ELIXIR, Instruments.elixir, false, _elixirButton, false); });
        // Each accessory button toggles its own panel and then raises playPhrase.
        _busiCravats.onClick.AddListener(() => { OnButtonPressedBusi(_busiCravats);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _hatsBants.onClick.AddListener(() => { OnButtonPressedBants(_hatsBants);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });
        _glasses.onClick.AddListener(() => { OnButtonPressedGlasses(_glasses);
            if (playPhrase != null)
            {
                playPhrase();
            }
        });

        // Demonstration order: foam at index 0, then wash, towel, dry, comb, cut, shave, grow,
        // screw, straight, paint and elixir at 11, with the three accessory buttons at 12 to 14.
        buttons.Add(_foamButton);
        buttons.Add(_washButton);
        buttons.Add(_towelButton);
        buttons.Add(_dryButton);
        buttons.Add(_combButton);
        buttons.Add(_cutButton);
        buttons.Add(_shaveButton);
        buttons.Add(_growButton);
        buttons.Add(_screwButton);
        buttons.Add(_straightButton);
        buttons.Add(_paintButton);
        buttons.Add(_elixirButton);
        buttons.Add(_busiCravats);
        buttons.Add(_hatsBants);
        buttons.Add(_glasses);      
    }

    private void Start()
    {
        // The stored flag is read before it is written below. On the run that starts the
        // demonstration, demonstrateDone therefore stays false for the whole session, and presses
        // still raise buttonPressedType.
        GetFromPlayerPrefsDemonstrateStatus();
        // After two seconds, any accessory panel clones are destroyed and the colour panel is
        // hidden.
        Invoke("DeactivatePanels", 2f);

        // The demonstration runs only when the tutorial is not marked played and no earlier run
        // stored the flag. The flag is saved at once, so later launches skip the demonstration
        // even if this one is cut short.
        if(!MainGameController.Instance.tutorialPlayed && !demonstrateDone)
        {
            SaveInPlayerPrefsDemonstrateStatus();
            // Buttons are locked and set to Normal before the one-second delay, so they cannot be
            // pressed while the demonstration plays.
            DeactivateAllButtons();
            Invoke("StartDemonstarteButtons", 1);
        }
    }

    void SaveInPlayerPrefsDemonstrateStatus()
    {
        PlayerPrefs.SetInt("Demonstrate", 1);
    }

    void GetFromPlayerPrefsDemonstrateStatus()
    {
        // A missing key leaves demonstrateDone at its default of false, and any stored value other
        // than 1 also counts as not done.
        if (PlayerPrefs.HasKey("Demonstrate"))
        {
            int value = PlayerPrefs.GetInt("Demonstrate");
            if(value == 1)
            {
                demonstrateDone = true;
            }
            else
            {
                demonstrateDone = false;
            }
        }
    }

    /// <summary>
    /// Also runs at level end. Each trigger is reset before the other is set because an Animator
    /// trigger stays pending until it is consumed, so a leftover Pressed could replay later.
    /// </summary>
    void DeactivateAllButtons()
    {
        foreach(Button b in buttons)
        {
            b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
            b.interactable = false;
        }

        _right.interactable = false;
        _left.interactable = false;
        _OK.interactable = false;
    }

    /// <summary>
    /// Only restores interactability; Animator states are left as they are.
    /// </summary>
    void ActivateAllButtons()
    {
        foreach (Button b in buttons)
        {
            b.interactable = true;
        }

        _right.interactable = true;
        _left.interactable = true;
        _OK.interactable = true;
    }

    /// <summary>
    /// The null checks let this run before any panel was made; colorPanel has no check and must be
    /// assigned.
    /// </summary>
    void DeactivatePanels()
    {
        if (scrollBantsPanelInst != null)
        {
            Destroy(scrollBantsPanelInst);
        }
        if (scrollBusiPanelInst != null)
        {
            Destroy(scrollBusiPanelInst);
        }
        if (scrollGlassesPanelInst != null)
        {
            Destroy(scrollGlassesPanelInst);
        }
        colorPanel.SetActive(false);
    }

    void StartDemonstarteButtons()
    {
        StartCoroutine("Demonstrate");
    }

    /// <summary>
    /// Timing: 0.5 s on button 0, then 0.5 s for each of buttons 1 to 14, plus an extra 0.5 s swipe
    /// at indices 3, 7 and 11, then 0.5 s before the OK hint. With 15 buttons that is 0.5 + 7 + 1.5
    /// + 0.5 = 9.5 s.
    /// </summary>
    IEnumerator Demonstrate()
    {
        InSalonSceneController.Instance.PlayFingerTapFirst();
        buttons[0].gameObject.GetComponent<Animator>().SetTrigger("Pressed"); 
        buttons[0].gameObject.GetComponent<Animator>().ResetTrigger("Normal");

        yield return new WaitForSeconds(0.5f);

        for (int i = 1; i < buttons.Count; i++)
        {       
            // At indices 3, 7 and 11 (dry, grow, elixir), the tap is followed by a swipe hint and
            // the bar scrolls to the next index. j copies i, so ++j passes 4, 8 or 12 without
            // changing the loop counter.
            if (i == 3 || i == 7 || i == 11)
            {
                int j = i;
                // Each step first returns every button to Normal and locks it, so only the
                // highlighted button shows Pressed.
                foreach (Button b in buttons)
                {
                    b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                    b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                    b.interactable = false;
                }
                InSalonSceneController.Instance.PlayFingerTap();
                buttons[i].gameObject.GetComponent<Animator>().SetTrigger("Pressed");
                buttons[i].gameObject.GetComponent<Animator>().ResetTrigger("Normal");
                yield return new WaitForSeconds(0.5f);
                InSalonSceneController.Instance.PlayFingerSwipe();
                ScrollingController.Instance.LerpToPosTutorial(++j);
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                foreach (Button b in buttons)
                {
                    b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                    b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                    b.interactable = false;
                }
                InSalonSceneController.Instance.PlayFingerTap();
                buttons[i].gameObject.GetComponent<Animator>().SetTrigger("Pressed");
                buttons[i].gameObject.GetComponent<Animator>().ResetTrigger("Normal");
                yield return new WaitForSeconds(0.5f);
            }
        }

        // The demonstration ends with all buttons locked and the bar scrolled back to position 0.
        // They stay locked until ActivateAllButtons runs from
        // InSalonSceneController.activateButtons.
        foreach (Button b in buttons)
        {
            b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
            b.interactable = false;
        }
        InSalonSceneController.Instance.StopPlayFingerTap();
        ScrollingController.Instance.LerpToPosTutorial(0);
        yield return new WaitForSeconds(0.5f);
        InSalonSceneController.Instance.PlayFingerOK();
    }

    private void DemonstrateElixir()
    {
        InSalonSceneController.Instance.PlayFingerElixir();
    }

    private void StopDemonstrateElixir()
    {
        InSalonSceneController.Instance.StopPlayFingerElixir();
    }

    /// <summary>
    /// showColorPanel is only forwarded to buttonPressed. Every call in Awake passes false for it
    /// and for iteractable, so the pressed button is locked while all the others become
    /// interactable again.
    /// </summary>
    void OnButtonPressed(Mode mode, Instruments thisInstrument, bool showColorPanel, Button thisButton, bool iteractable)
    {
        // During a first play before the tutorial, pressing the grow tool stops the elixir finger
        // hint.
        if(MainGameController.Instance.firstPlay && !MainGameController.Instance.tutorialPlayed && thisInstrument == Instruments.grow)
        {
            StopDemonstrateElixir();
        }

        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);

        // Choosing a tool clears the colour toggle, so the next paint press opens the panel again;
        // the accessory flags are left as they are.
        showColourPanel = false;
        upElixir = false;
        thisButton.interactable = iteractable;
        // The mode is set before the events are raised, so subscribers that read
        // MainGameController.Instance.mode already see the new tool.
        MainGameController.Instance.mode = mode;
        if (buttonPressed != null)
        {
            buttonPressed(showColorPanel);
        }
        if(!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(thisInstrument);
        }
        thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
        thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");

        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Runs on APanelController.panelShowed, and only a false value acts. It clears all toggle
    /// flags and returns every button, including the last one pressed, to Normal and interactable;
    /// a true value does nothing.
    /// </summary>
    void OnHideAccessoryPanel(bool showed)
    {
        if (showed == false)
        {
            AudioPlayer.Instance.Stop(showHide);
            AudioPlayer.Instance.Play(showHide);
            showColourPanel = showed;
            showAccesoryBants = showed;
            showAccesoryBusi = showed;
            showAccesoryGlasses = showed;

            foreach (Button b in buttons)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Unlike tool presses, this leaves the paint button interactable, so a second press flips
    /// showColourPanel back to false. The panel object is activated on every press, including when
    /// closing; listeners learn the open or closed state only through buttonPressedColor.
    /// </summary>
    void OnButtonPressedColor(Button thisButton)
    {
        colorPanel.SetActive(true);
        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);
        showColourPanel = !showColourPanel;
        MainGameController.Instance.mode = Mode.MODE_COLORING;
        if(buttonPressedColor != null)
        {
            buttonPressedColor(showColourPanel);
        }
        if(!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(Instruments.paint);
        }
        if (!showColourPanel)
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        else
        {  
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }     

        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Creates the panel clone on first press under panelsParent, at anchored position (0, 250),
    /// with local scale reset to one because SetParent keeps world scale by default.
    /// </summary>
    void OnButtonPressedBusi(Button thisButton)
    {
        if(scrollBusiPanelInst == null)
        {
            scrollBusiPanelInst = Instantiate(scrollBusiPanel);
            scrollBusiPanelInst.transform.SetParent(panelsParent);
            scrollBusiPanelInst.transform.localScale = Vector3.one;
            scrollBusiPanelInst.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 250f, 0f);         
        }

        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);

        // Opening this panel clears the other two accessory flags, so a single press switches here
        // from glasses or bants, not two.
        showAccesoryBusi = !showAccesoryBusi;
        showAccesoryBants = false;
        showAccesoryGlasses = false;

        // hideAllPanels is raised before buttonPressedBusi, so other panels close before this one
        // reacts to its new state.
        if(hideAllPanels != null)
        {
            hideAllPanels();
        }

        if (buttonPressedBusi != null)
        {
            buttonPressedBusi(showAccesoryBusi);
        }
        if(!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(Instruments.accessoryBusi);
        }       
        if (!showAccesoryBusi)
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        else
        {       
            // Only opening resets the hide timer; closing does not.
            if(resetTimerHidePanel != null)
            {
                resetTimerHidePanel();
            }
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }
        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Same steps as OnButtonPressedBusi, applied to the bants panel, its flag and its event.
    /// </summary>
    void OnButtonPressedBants(Button thisButton)
    {
        if(scrollBantsPanelInst == null)
        {
            scrollBantsPanelInst = Instantiate(scrollBantsPanel);
            scrollBantsPanelInst.transform.SetParent(panelsParent);
            scrollBantsPanelInst.transform.localScale = Vector3.one;
            scrollBantsPanelInst.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 250f, 0f);
        }

        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);

        showAccesoryBants = !showAccesoryBants;
        showAccesoryGlasses = false;
        showAccesoryBusi = false;
        if (hideAllPanels != null)
        {
            hideAllPanels();
        }
        if (buttonPressedBants != null)
        {
            buttonPressedBants(showAccesoryBants);
        }
        
        if (!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(Instruments.accesoryBant);
        }
        if (!showAccesoryBants)
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        else
        {
            if (resetTimerHidePanel != null)
            {
                resetTimerHidePanel();
            }
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }
        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }
    
    /// <summary>
    /// Same steps as OnButtonPressedBusi, applied to the glasses panel, its flag and its event.
    /// </summary>
    void OnButtonPressedGlasses(Button thisButton)
    {
        if(scrollGlassesPanelInst == null)
        {
            scrollGlassesPanelInst = Instantiate(scrollGlassesPanel);
            scrollGlassesPanelInst.transform.SetParent(panelsParent);
            scrollGlassesPanelInst.transform.localScale = Vector3.one;
            scrollGlassesPanelInst.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 250f, 0f); 
        }

        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);

        showAccesoryGlasses = !showAccesoryGlasses;
        showAccesoryBants = false;
        showAccesoryBusi = false;
        if (hideAllPanels != null)
        {
            hideAllPanels();
        }
        if (buttonPressedGlasses != null)
        {
            buttonPressedGlasses(showAccesoryGlasses);
        }
        
        if (!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(Instruments.accessoryGlasses);
        }
        if (!showAccesoryGlasses)
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        else
        {
            if (resetTimerHidePanel != null)
            {
                resetTimerHidePanel();
            }
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }
        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Elixir toggle: flips upElixir, sets MODE_NONE, raises buttonPressed with the given flag and
    /// then pressedElixir, and shows the button Pressed while upElixir is true.
    /// </summary>
    void OnButtonPressedElixir(bool showColorPanel, Button thisButton)
    {
        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);
        AudioPlayer.Instance.Play(showHide);

        showColourPanel = false;
        // OnButtonPressed clears upElixir, so after any tool press the next call here starts from
        // false and ends with the button Pressed.
        upElixir = !upElixir;
        MainGameController.Instance.mode = Mode.MODE_NONE;
        if (buttonPressed != null)
        {
            buttonPressed(showColorPanel);
        }
        
        if (!demonstrateDone && buttonPressedType != null)
        {
            buttonPressedType(Instruments.elixir);
        }
        if(pressedElixir != null)
        {
            pressedElixir();
        }
        if (!upElixir)
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        else
        {
            thisButton.gameObject.GetComponent<Animator>().ResetTrigger("Normal");
            thisButton.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }
        foreach (Button b in buttons)
        {
            if (thisButton != b)
            {
                b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
                b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
                b.interactable = true;
            }
        }
    }

    /// <summary>
    /// Runs when ScrollingController.startScroll fires. The bool is ignored, and every button
    /// returns to Normal and interactable, dropping any current highlight.
    /// </summary>
    private void DownAllButtons(bool down)
    {
        AudioPlayer.Instance.Stop(showHide);
        AudioPlayer.Instance.Play(showHide);
        foreach (Button b in buttons)
        {
            b.gameObject.GetComponent<Animator>().ResetTrigger("Pressed");
            b.gameObject.GetComponent<Animator>().SetTrigger("Normal");
            b.interactable = true;
        }
    }
}
