/*
 * Keeps game state across scenes in one persistent instance: the first copy to wake becomes the
 * static Instance and is kept through scene loads, while any later copy removes itself in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainGameController : MonoBehaviour {

    [HideInInspector]
    public bool firstPlay = true;
    [HideInInspector]
    public bool firstPlayAuntCat = true;

    [HideInInspector]
    public int countClientToCompare = 5;
    [HideInInspector]
    public Vector3 clientPos { get; set; }
    [HideInInspector]
    public Personage currentClient;
    [HideInInspector]
    public Personage lastClient;
    [HideInInspector]
    public int lastIndexOutScene;
    [HideInInspector]
    public GameObject finishedClient = null;

    [HideInInspector]
    public Mode mode;

    [HideInInspector]
    public bool tutorialPlayed;
    [HideInInspector]
    public bool myltPlayed;

    [HideInInspector]
    public int countClient;
    [HideInInspector]
    public bool levelBought;

    private static MainGameController instance;
    public static MainGameController Instance
    {
        get { return instance; }
    }
    private void Awake()
    {
        // Because instance is static, a copy placed in a later scene finds it already set.
        if (instance == null)
        {
            // The defaults below are set only for the first instance, so reloading a scene does
            // not reset them.
            instance = this;
            lastClient = Personage.DogBoy;
            clientPos = new Vector3(0.2f, -5.1f, 0f);
            mode = Mode.MODE_NONE;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // This removes only the duplicate component; its GameObject stays in the scene.
            DestroyImmediate(this);
        }
    }
    private void Start()
    {

    }

    void Update()
    {

    }
}
