using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Class for ComponentController.
/// <para>This class manages the components and display in salon.</para>
/// </summary>
public class ComponentsController : MonoBehaviour
{
    #region Private Static Fields

    /// <summary>
    /// Static instance of ComponentController that ensures that there is no multiple objects of this component
    /// </summary>
    private static ComponentsController instance;

    #endregion

    #region Public Fields

    public GameObject Accessory;
    public GameObject HairPart;
    public GameObject Dryer;
    public ParticleSystem Stars;
    public GameObject Dust;
    public GameObject Wind;
    public GameObject Shower;
    public GameObject Line;
    public GameObject foamBrefab;

    public float _minLength;
    public float _maxLength;
    public float _growingSpeed;
    public float _cutSpeed;
    public float _rotationSpeed;
    /// <summary>
    ///  Sprite used for the straight curl haircut.
    /// </summary>
    public Sprite _stragihtCurlSprite;
    /// <summary>
    ///  Sprite used for the screwed curl haircut.
    /// </summary>
    public Sprite _screwedCurlSprite;
    #endregion

    /// <summary>
    /// <para>Get static ComponentsController instance.</para>
    /// </summary>
    public static ComponentsController Instance
    {
        get
        {
            return instance;
        }
    }

    #region UnityMethods

    /// <summary>
    /// <para>Create a single instance of this component by static field instance</para>
    /// </summary>
    private void Awake()
    {
        // if the singleton hasn't been initialized yet
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // if the gameobject with ComponentsController has already initialized but it isn't equal instance than destroy it
            DestroyImmediate(gameObject);
        }
    }

    #endregion

}
