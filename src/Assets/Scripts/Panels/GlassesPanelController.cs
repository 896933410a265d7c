/*
 * Builds a glasses panel with one button per child of childHolder, registers that button list with
 * the salon scene controller, then gives each button a sprite loaded from Resources for the
 * client's sex. Awake collects the buttons before Start loads the sprites, because loading pairs
 * sprites with buttons by index. While enabled, the panel opens when the glasses instrument button
 * is pressed, and deactivating it clears the registered list and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for GlassesPanelController.
/// <para>This class manages the panel with glasses type.</para>
/// </summary>
public class GlassesPanelController : APanelController
{
    #region Public Fields

    public Sprite[] imgGlassesGirls;
    public Sprite[] imgGlassesBoys;
    public Transform childHolder;
    public List<GameObject> buttonsGlasses; 

    #endregion

    #region UnityMethods

    private void Awake()
    {
        // A new list replaces any entries set in the inspector, so only children of childHolder
        // become buttons.
        buttonsGlasses = new List<GameObject>();

        InitChilds();
    }

    private void Start()
    {
        LoadResources(InSalonSceneController.Instance.sexClient);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Subscribing here and unsubscribing in OnDisable means a disabled or destroyed panel is
        // not opened by the event.
        InstrumentButtonsController.buttonPressedGlasses += ShowPanel;
    }

    public override void OnDisable()
    {
        base.OnDisable();

        InstrumentButtonsController.buttonPressedGlasses -= ShowPanel;
    }

    #endregion

    #region Methods

    private void InitChilds()
    {
        int children = childHolder.transform.childCount;

        for (int i = 0; i < children; i++)
        {
            // Buttons keep hierarchy order, which decides which sprite each one gets.
            buttonsGlasses.Add(childHolder.transform.GetChild(i).gameObject);
        }

        InSalonSceneController.Instance.SetCurrentButtonsGlasses(buttonsGlasses);
    }

   /// <summary>
   /// <para>Load corresponding sprite set to the panel by sex of client.</para>
   /// </summary>
   /// <param name="clientSex">Take Sex enum to load appropriate sprites</param>
    private void LoadResources(Sex clientSex)
    {
        string pathToImgGirls = "Accessory/girls/glasses";
        string pathToImgBoys = "Accessory/boys/glasses";

        if (clientSex == Sex.female)
        {
            imgGlassesGirls = Resources.LoadAll<Sprite>(pathToImgGirls);

           // Sprite i goes to button i, so the loaded set needs at least as many sprites as
           // buttons; five buttons need five sprites.
           for (int i = 0; i < buttonsGlasses.Count; i++)
            {
                buttonsGlasses[i].GetComponent<AccessoryController>().SetChildImg(imgGlassesGirls[i]);
            }
        }
        else
        {
            imgGlassesBoys = Resources.LoadAll<Sprite>(pathToImgBoys);
            for(int i = 0; i < buttonsGlasses.Count; i++)
            {
                buttonsGlasses[i].GetComponent<AccessoryController>().SetChildImg(imgGlassesBoys[i]);
            }
        }
    }

    /// <summary>
    /// Destroy current prefab.
    /// </summary>
    public override void Deactivate()
    {
        // Clears the list registered in InitChilds before the panel's objects are destroyed.
        InSalonSceneController.Instance.ClearCurrentButtonsGlasses();
        Destroy(gameObject);
    }
    #endregion
}
