/*
 * Shared base for the salon's characters: it moves them with DOTween, drives their Animator
 * through named triggers, swaps hair and accessories, and announces milestones through static
 * events. Because the events are static, a listener subscribed once hears every character
 * instance. Awake looks up the start_pos and end_pos scene objects. Each movement method first
 * clears pending triggers with ResetTriggers, sets Walk and tweens toward a target; on completion
 * it sets the next animation and raises an event. Subclasses fill in the three greeting methods,
 * which are empty here.
 */
using DG.Tweening;
using FenveFen;
using System.Collections.Generic;
using UnityEngine;

public class AHaracterController : MonoBehaviour
{
    /// <summary>
    /// Static events shared by all characters; each raise checks for null because none may be
    /// subscribed.
    /// </summary>
    public static event Callback tapOn;
    public static event Callback startGo;
    public static event Callback backingOut;
    public static event Callback comeUpToTable;
    public static event Callback comeUpToCar;
    public static event Callback comeUpToPos;
    public static event Callback partnerComeIn;
    public static event Callback stopTalk;

    [SerializeField] protected SpriteRenderer flower;
    [SerializeField] protected GameObject head;

    [SerializeField] private GameObject GlassesParent;
    [SerializeField] private GameObject BantsParent;
    [SerializeField] private GameObject BusiParent;

    /// <summary>
    /// Filled by LoadAccessoriesInLists from the children of the three parent objects, in child
    /// order.
    /// </summary>
    [HideInInspector] public List<GameObject> HatsBants; 
    [HideInInspector] public List<GameObject> KravatsBusi; 
    [HideInInspector] public List<GameObject> Glasses; 

    public Sex sex;
    public Personage personType;

    protected Vector3 hairPosition;
    protected string pathHairs;
    protected Animator animator;
    protected Collider2D coll;

    protected GameObject startPos;
    protected GameObject endPos;

    protected SpritesReorder reorder;

    private GameObject startHairSryle;
    private GameObject[] loadedHairStyles;
    /// <summary>
    /// Position in loadedHairStyles of the current hair; it starts at 0 and wraps in
    /// ChangeHairstyle.
    /// </summary>
    private int index;

    public virtual void Awake()
    {
        startPos = GameObject.Find("start_pos");
        endPos = GameObject.Find("end_pos");

        // Accessory lists are built only in the InSalon scene; elsewhere they stay as they are.
        if(SceneLoader.Instance.GetCurrentScene() == Scenes.InSalon){
            LoadAccessoriesInLists();
        }
    }

    private void OnEnable()
    {
        // Subscription follows the enabled state, so a disabled character ignores elixir taps and
        // is not left registered.
        InSalonSceneController.tapOnElixir += DelayChangeHairstyle;
    }

    private void OnDisable()
    {
        InSalonSceneController.tapOnElixir -= DelayChangeHairstyle;
    }

    public virtual void GoToPosPartner(GameObject _endPos, KindOfGreeting kindGreeting) { }
    public virtual void ChoiseAnswer(KindOfGreeting kindOfpartnerGreeting) { }
    public virtual void MoveGetOutAfterAnswer(KindOfGreeting kindOfpartnerGreeting, Transform getOutPos, bool isClient) { }

    protected void LoadAccessoriesInLists()
    {
        for (int i = 0; i < BantsParent.transform.childCount; i++)
        {
            HatsBants.Add(BantsParent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < BusiParent.transform.childCount; i++)
        {
            KravatsBusi.Add(BusiParent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < GlassesParent.transform.childCount; i++)
        {
            Glasses.Add(GlassesParent.transform.GetChild(i).gameObject);
        }
    }

    protected void LoadHairs()
    {
        // Loads every GameObject under pathHairs in Resources. SetHairStyle and ChangeHairstyle
        // index into this array, so this must run before them.
        loadedHairStyles = Resources.LoadAll<GameObject>(pathHairs);
    }

    protected void SetHairStyle(int index)
    {
        // New hair is spawned at the origin, then parented to head, scaled to 0.4 and moved to
        // hairPosition in head-local space.
        startHairSryle = Instantiate(loadedHairStyles[index], Vector3.zero, Quaternion.identity);
        startHairSryle.transform.SetParent(head.transform);
        startHairSryle.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        startHairSryle.transform.localPosition = hairPosition;
    }

    public void MoveToTable()
    {
        ResetTriggers();
        gameObject.tag = "Finger";
        if (startGo != null) { startGo(); }
        animator.SetTrigger("Walk");
        // Walks at 2 units per second (distance / 2), then mumbles for 1 second with the looping
        // clip before idling and raising comeUpToTable.
        transform.DOMove(startPos.transform.position, Vector3.Distance(transform.position, startPos.transform.position) / 2).SetEase(Ease.Linear).OnComplete(() => {
            animator.SetTrigger("Talk");
            AudioPlayer.Instance.Play("bormot", loop: true);
            DOVirtual.DelayedCall(1, () => {
                AudioPlayer.Instance.Stop("bormot");
                Idle();
                if (comeUpToTable != null) { comeUpToTable(); }
            });
        });
    }

    public void GetOutFromSalon()
    {
        ResetTriggers();
        animator.SetTrigger("Talk");
        AudioPlayer.Instance.Play("bormot", loop: true);
        DOVirtual.DelayedCall(1, () => {
            AudioPlayer.Instance.Stop("bormot");
            Idle();
            if (stopTalk != null) { stopTalk(); }
        });
    }

    public void GetInCar(GameObject _endPos)
    {
        ResetTriggers();
        endPos = _endPos;
        animator.SetTrigger("Hand");
        DOVirtual.DelayedCall(3, () => {
            animator.SetTrigger("Walk");
            // On arrival the character object is destroyed, and comeUpToCar is raised from the
            // finished callback.
            transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 3).SetEase(Ease.Linear).OnComplete(() => {
                DestroyImmediate(gameObject);
                MainGameController.Instance.finishedClient = new GameObject();
                MainGameController.Instance.finishedClient = null;
                if (comeUpToCar != null) { comeUpToCar(); }
            });
        });
    }

    public void ShowFlower(bool show)
    {
        flower.enabled = show;
    }

    public void GoToPos(GameObject _endPos, bool postEvent = true)
    {
        ResetTriggers();
        endPos = _endPos;
        animator.SetTrigger("Walk");
        transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 3).SetEase(Ease.Linear).OnComplete(() => {
            // Scale is set to 0.7 only on arrival; passing postEvent as false lets a caller
            // reposition without raising comeUpToPos.
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
            animator.ResetTrigger("Walk");
            Idle();
            if (postEvent && comeUpToPos != null) { comeUpToPos(); }
        });
    }

    // Goback
    public void GoToPosOutSalon(GameObject _endPos)
    {
        ResetTriggers();

        endPos = _endPos;

        animator.SetTrigger("Walk");
        transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 3).SetEase(Ease.Linear).OnComplete(() => {
            // Arrival chains into GetOutFromSalon, so stopTalk fires about 1 second after the walk
            // ends.
            GetOutFromSalon();
        });
    }

    protected void PostPartnerComeInEvent()
    {
        if (partnerComeIn != null) { partnerComeIn(); }
    }

    protected void Reorder(int pointsToAdd)
    {
        reorder.ReorderRun(pointsToAdd);
    }

    public void SetEyesInStartPosDestroyEyesConstr()
    {

    }

    public void SetEyesInStartPos()
    {
        
    }

    public void DestroyHairComponents()
    {
        Destroy(startHairSryle.GetComponent<Hair>());
    }

    public void SetAnimation(string triggerName)
    {
        ResetTriggers();
        animator.SetTrigger(triggerName);
    }

    public void Idle()
    {
        ResetTriggers();

        // Int Random.Range(1, 4) returns 1 to 3, giving Idle1, Idle2 or Idle3, all of which
        // ResetTriggers clears.
        int rand = UnityEngine.Random.Range(1, 4);
        animator.SetTrigger("Idle" + rand);
    }

    protected void EnableDisableColl(bool isEnable)
    {
        coll.enabled = isEnable;
    }

    private void ChangeHairstyle()
    {
        index++;
        // Wraps round: with 3 styles, index 2 becomes 3 and resets to 0.
        if(index >= loadedHairStyles.Length){
            index = 0;
        }
        // The old hair is destroyed before the next one is spawned, so the previous style is
        // removed as the new one is added.
        Destroy(startHairSryle);
        SetHairStyle(index);
    }
    private void DelayChangeHairstyle(){
        // The change happens 1 second after the elixir tap, through a DOTween delayed call.
        DOVirtual.DelayedCall(1, ChangeHairstyle);
    }

    #region Backing out

    public void RotateAndGoOutFromSalon()
    {
        endPos = GameObject.Find("end_pos");

        ResetTriggers();
        // Scale 1.5 is set before walking; speed is 4 units per second, so 8 units takes 2
        // seconds.
        transform.localScale = new Vector3(1.5f, 1.5f, 1);
        animator.SetTrigger("Walk");
        transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 4).SetEase(Ease.Linear).OnComplete(() => {
            if (backingOut != null) { backingOut(); }
        });
    }

    #endregion

    #region Animations

    /// <summary>
    /// Clears the listed triggers so a leftover one does not fire alongside the next SetTrigger.
    /// </summary>
    public void ResetTriggers()
    {
        animator.ResetTrigger("Hand");
        animator.ResetTrigger("Happy");
        animator.ResetTrigger("Idle1");
        animator.ResetTrigger("Idle2");
        animator.ResetTrigger("Idle3");
        animator.ResetTrigger("Walk");
        animator.ResetTrigger("Talk");
        animator.ResetTrigger("Amaze");
        animator.ResetTrigger("Pleasure");
        animator.ResetTrigger("Discontent");

        animator.ResetTrigger("Fen");
        animator.ResetTrigger("Idle1");
        animator.ResetTrigger("Pleasure");
        animator.ResetTrigger("Amaze");
        animator.ResetTrigger("Discontent");
        animator.ResetTrigger("Fen");
    }

    #endregion
}
