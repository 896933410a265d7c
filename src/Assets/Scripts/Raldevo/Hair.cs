/*
 * Turns mouse and touch input into edits on a set of hair curl sprites, picking the edit from the
 * tool in MainGameController.Instance.mode. Start caches prefabs and tuning values from
 * ComponentsController and collects the child curls. Each frame, Update finds curl colliders near
 * the pointer and passes each one to a tool method (Cut, Grow, Wash and so on). Comb mode instead
 * works through the EasyTouch swipe handler, which only acts while the button is held. A press
 * spawns the tool's visual objects and a release destroys them. Two timers run alongside: one
 * limits how often bubbles and loose hair pieces spawn, the other refreshes the client's animation
 * through SetAnim.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Hair : MonoBehaviour
{
    public static event CallbackBool choiseColourButton;

    /// <summary>
    /// Every direct child transform of this object, collected once in Start whether active or not.
    /// </summary>
    List<Transform> _curls;
    /// <summary>
    /// Curls whose sprite is currently hidden. It starts with the children inactive at Start, gains
    /// entries through Deactivate and loses them through Activate, which Grow calls.
    /// </summary>
    List<Transform> _inactiveCurls;
    /// <summary>
    /// Curls touched by the shower. Update pulls each one toward a z rotation of -180 every frame
    /// until Dry, Comb or Towel removes it.
    /// </summary>
    List<Transform> _washedCurls;
    List<Transform> _comparedCurls;

    /// <summary>
    /// Clip name per tool mode. The tool methods index it directly, so every mode they use must be
    /// added in InitInstrumentsSounds, or the lookup throws KeyNotFoundException.
    /// </summary>
    Dictionary<Mode, string> instrumentsSounds = new Dictionary<Mode, string>();

    /// <summary>
    /// Voice clip per animation state. Idel and None have no entry, so PlayPersVoise checks
    /// ContainsKey before indexing.
    /// </summary>
    Dictionary<AnimStates, string> femaleSounds = new Dictionary<AnimStates, string>();
    Dictionary<AnimStates, string> maleSounds = new Dictionary<AnimStates, string>();

    /// <summary>
    /// Clip played on release when elixir mode ended with the pointer over hair.
    /// </summary>
    private string explosion = "explosion";
    
    /// <summary>
    /// Found by the "CenterHead" tag in Start. The dryer and wind objects are turned to face it
    /// while drying.
    /// </summary>
    Transform PointCenterHairs;
    Transform Head;
    Vector3 lastSwipeVector;
    AnimStates _animState;
    /// <summary>
    /// The client's controller, taken from RandomCharacterSelectionInSalon in Start. SetAnim and
    /// ResetTriggers drive its animation through it.
    /// </summary>
    AHaracterController pers;
    /// <summary>
    /// Cached in Start; selects the male or female voice dictionary in PlayPersVoise.
    /// </summary>
    Sex sexClient;
    
    Sequence animationPers;

    /// <summary>
    /// timer counts while startTimer is set and reopens the spawn gates once it passes delay.
    /// timer2 counts while startTimer2 is set and re-runs SetAnim after timeForWaitAnimChange
    /// seconds.
    /// </summary>
    float timer, timer2;
    /// <summary>
    /// Seconds between timer-driven animation refreshes. It is 10 for most states and 3 after the
    /// Fen animation starts.
    /// </summary>
    float timeForWaitAnimChange;
    /// <summary>
    /// Spawn throttle interval. Cutting sets it to 0.2 and washing to 0.01; other modes keep
    /// whatever value was set last, starting from the float default of 0.
    /// </summary>
    float delay;
    /// <summary>
    /// Running bubble tally: Foam adds one per bubble, and CheckBubblesDecrement removes one and
    /// clamps at zero. Above 200 in foam mode, Update destroys one "Foam"-tagged object per frame.
    /// </summary>
    float countBubbles;

    /// <summary>
    /// canChangeAnim is cleared by StopSetAnim when the level finishes. After that, neither the
    /// timer nor a release can change the animation state.
    /// </summary>
    bool startTimer, canChangeAnim;
    /// <summary>
    /// One-shot gates. Foam and CreateHairPart close them after spawning, and Update reopens both
    /// once timer exceeds delay, so at most one spawn of each kind happens per delay interval.
    /// </summary>
    bool startTimer2, createBubble, createHairPart;
    /// <summary>
    /// swipeCheckComb is the only gate EasyTouch_On_Swipe acts on; Update sets it in comb mode
    /// while the button is held, and DeactivateAllInstruments clears it on release.
    /// </summary>
    bool swipeCheckComb, swipeCheckScissors, setAnim;
    /// <summary>
    /// elixirOnHair is set while the held pointer is over a curl in elixir mode; the release branch
    /// of Update consumes it and clears it again.
    /// </summary>
    bool elixirOnHair, showHintNeedElixir;

    /// <summary>
    /// Prefab references copied from ComponentsController in Start. Stars is a particle system that
    /// is moved and played rather than instantiated.
    /// </summary>
    GameObject Scissors, HairPart, Dryer;
    ParticleSystem Stars;
    GameObject Dust, Wind, Shower,Line;
    GameObject foamBrefab;

    Color _color;
    float _minLength, _maxLength, _growingSpeed, _cutSpeed, _rotationSpeed;
    Sprite _stragihtCurlSprite, _screwedCurlSprite;

    [SerializeField]
    Mode _mode;

    /// <summary>
    /// Live tool instances created on press for the current mode and destroyed by
    /// DeactivateAllInstruments. The held branch of Update uses them without null checks, so it
    /// relies on the press branch having created them in the same mode.
    /// </summary>
    GameObject line, shower, dryer, wind, stars, dust;

    void Start()
    {
        // Dictionaries are filled before anything can play a clip, because every tool method
        // indexes them.
        animationPers = DOTween.Sequence();

        InitInstrumentsSounds();
        InitFemaleSounds();
        InitMaleSounds();

        // The character controller is read from the client's GameObject; its sex is cached next
        // for voice selection.
        pers=RandomCharacterSelectionInSalon.Instance.client.gameObject.GetComponent<AHaracterController>();
        sexClient = pers.sex;
        canChangeAnim = true;
        timeForWaitAnimChange = 10f;
        // FindGameObjectWithTag returns null when no object has the tag, so both lookups need the
        // tagged objects in the scene or .transform throws.
        PointCenterHairs = GameObject.FindGameObjectWithTag("CenterHead").transform;
        Head = GameObject.FindGameObjectWithTag("Golova").transform;

        // Init prefabs.
        HairPart = ComponentsController.Instance.HairPart;
        Dryer = ComponentsController.Instance.Dryer;
        Stars = ComponentsController.Instance.Stars;
        Dust = ComponentsController.Instance.Dust;
        Wind = ComponentsController.Instance.Wind;
        Shower = ComponentsController.Instance.Shower;
        Line = ComponentsController.Instance.Line;
        foamBrefab = ComponentsController.Instance.foamBrefab;

        // Init params.
        _minLength = ComponentsController.Instance._minLength;
        _maxLength = ComponentsController.Instance._maxLength;
        _growingSpeed = ComponentsController.Instance._growingSpeed;
        _cutSpeed = ComponentsController.Instance._cutSpeed;
        _rotationSpeed = ComponentsController.Instance._rotationSpeed;
        _stragihtCurlSprite = ComponentsController.Instance._stragihtCurlSprite;
        _screwedCurlSprite = ComponentsController.Instance._screwedCurlSprite;
        // Init bool values.
        createBubble = true;
        createHairPart = true;

        // The serialized _mode field is reset here, but Update branches on
        // MainGameController.Instance.mode instead.
        _mode = Mode.MODE_NONE;
        _animState = AnimStates.None;

        _curls = new List<Transform>();
        _inactiveCurls = new List<Transform>();
        _washedCurls = new List<Transform>();

        // Iterating a Transform visits only direct children. Inactive children are still added to
        // _curls and are also recorded in _inactiveCurls.
        foreach (Transform cur in transform)
        {
            _curls.Add(cur);
            if (!cur.gameObject.activeSelf)
            {
                _inactiveCurls.Add(cur);
            }
        }
    }

    /// <summary>
    /// Subscribes to static events; OnDisable removes the same three handlers so the static events
    /// do not keep calling a disabled object.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_Swipe += EasyTouch_On_Swipe;
        // Starting a scroll runs HideAllInstruments, which resets the game mode to none.
        ScrollingController.startScroll += HideAllInstruments;
        // Finishing the level runs StopSetAnim, which freezes the client's animation changes.
        InSalonSceneController.levelFinished += StopSetAnim;
    }

    private void OnDisable()
    {
        EasyTouch.On_Swipe -= EasyTouch_On_Swipe;
        ScrollingController.startScroll -= HideAllInstruments;
        InSalonSceneController.levelFinished -= StopSetAnim;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so these initialisers must run exactly once; Start
    /// calls them a single time.
    /// </summary>
    void InitInstrumentsSounds()
    {
        instrumentsSounds.Add(Mode.MODE_COLORING, "pokraska volos 1");
        instrumentsSounds.Add(Mode.MODE_COMB, "volosi");
        instrumentsSounds.Add(Mode.MODE_CUTTING, "noznizi");
        instrumentsSounds.Add(Mode.MODE_DRYING, "fen");
        instrumentsSounds.Add(Mode.MODE_ELIXIR, "pokraska volos");
        instrumentsSounds.Add(Mode.MODE_FOAM, "pena");
        instrumentsSounds.Add(Mode.MODE_GROWING, "balzam");
        instrumentsSounds.Add(Mode.MODE_SCREWING, "ployka");
        instrumentsSounds.Add(Mode.MODE_SHAVING, "mashinka");
        instrumentsSounds.Add(Mode.MODE_STRAIGHTENING, "utuzok");
        instrumentsSounds.Add(Mode.MODE_TOWEL, "mozalka");
        instrumentsSounds.Add(Mode.MODE_WASHING, "duss");
    }

    void InitFemaleSounds()
    {
        femaleSounds.Add(AnimStates.Amaze, "femaleAmaze");
        femaleSounds.Add(AnimStates.Discontent, "femaleNedovolniy");
        femaleSounds.Add(AnimStates.Pleasure, "femalePleasure");
        femaleSounds.Add(AnimStates.Fen, "femalePleasure2");

    }
    void InitMaleSounds()
    {
        maleSounds.Add(AnimStates.Amaze, "maleAmaze");
        maleSounds.Add(AnimStates.Discontent, "maleNedovolnyi");
        maleSounds.Add(AnimStates.Pleasure, "malePleasure2");
        maleSounds.Add(AnimStates.Fen, "malePleasure1");
    }
    /// <summary>
    /// Picks the dictionary by sex and plays the clip only if it is not already playing, so
    /// repeated calls do not stack the same voice. States without a clip and sexes other than male
    /// and female do nothing.
    /// </summary>
    void PlayPersVoise(Sex sexPers, AnimStates animation)
    {
        switch (sexPers)
        {
            case Sex.male:
                if (maleSounds.ContainsKey(animation))
                    if (!AudioPlayer.Instance.IsSoundPlaying(maleSounds[animation]))
                        AudioPlayer.Instance.Play(maleSounds[animation]);

                break;
            case Sex.female:
                if (femaleSounds.ContainsKey(animation))
                    if (!AudioPlayer.Instance.IsSoundPlaying(femaleSounds[animation]))
                        AudioPlayer.Instance.Play(femaleSounds[animation]);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Acts only while swipeCheckComb is set. It tests a 0.1-radius circle at the swipe position,
    /// and for each "Hair" collider, diagonal swipes set the sprite's flipX: left-leaning
    /// directions set false, right-leaning ones true. Comb then turns the curl along the swipe.
    /// </summary>
    void EasyTouch_On_Swipe(Gesture gesture)
    {
        if (swipeCheckComb)
        {
            Collider2D[] collidersTouched = Physics2D.OverlapCircleAll(Camera.main.ScreenToWorldPoint(gesture.position), 0.1f);
            if (collidersTouched.Length > 0)
            {
                foreach (var hair in collidersTouched)
                {
                    if (hair.gameObject.tag.Equals("Hair"))
                    {
                        switch (gesture.swipe)
                        {
                            case EasyTouch.SwipeDirection.None:
                                break;
                            case EasyTouch.SwipeDirection.Left:
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.Right:
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.Up:
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.Down:
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.UpLeft:
                                RotateHair(hair, false);
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.UpRight:
                                RotateHair(hair, true);
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.DownLeft:
                                RotateHair(hair, false);
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            case EasyTouch.SwipeDirection.DownRight:
                                RotateHair(hair, true);
                                lastSwipeVector = gesture.swipeVector;
                                break;
                            default:
                                break;
                        }
                        // None and Other carry no usable direction, so only real swipes reach
                        // Comb.
                        if (gesture.swipe != EasyTouch.SwipeDirection.Other && gesture.swipe != EasyTouch.SwipeDirection.None)
                        {
                            Comb(hair, gesture.swipeVector);
                        }
                    }
                }
            }
        }
        if (swipeCheckScissors)
        {
        }
    }

    /// <summary>
    /// Inclusive range check. With a minimum of 0.1 and a maximum of 1, a length of 1 passes and
    /// 1.01 fails. The lower bound is read from ComponentsController directly and the upper bound
    /// from the cached _maxLength.
    /// </summary>
    bool IsInRange(float resizedLength)
    {
        if (ComponentsController.Instance._minLength <= resizedLength && resizedLength <= _maxLength)
        {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so rand is 0 or 1 and flipX
    /// becomes true or false with equal odds. Dry calls this every frame, so a dried curl's sprite
    /// keeps flipping while the dryer is held.
    /// </summary>
    void RotateHairs(SpriteRenderer compaired)
    {
        var rand = Random.Range(0, 2);
        compaired.flipX = rand == 0 ? true : false;
    }

    void RotateHair(Collider2D hair, bool flipX)
    {
        hair.gameObject.GetComponent<SpriteRenderer>().flipX = flipX;
    }

    /// <summary>
    /// Atan2 gives the direction's angle from the +x axis, and subtracting 90 aims the object's
    /// local +y axis at the target. For a target straight above, the direction is (0,1), Atan2
    /// gives 90, and the result is 0, so no rotation is needed.
    /// </summary>
    void LookAtObject(GameObject obj, Transform target)
    {
        Vector3 dir = target.transform.position - obj.transform.position;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        obj.transform.rotation = Quaternion.Euler(0f, 0f, rotZ - 90);
    }

    /// <summary>
    /// Same aiming as LookAtObject, but it lerps by _rotationSpeed per call. With a speed of 0.1,
    /// the curl covers 10% of the remaining angle each frame while the button is held.
    /// </summary>
    void Look2DAtMouse(Transform compaired)
    {
        Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - compaired.position;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rotZ - 90), _rotationSpeed);
    }

    /// <summary>
    /// Snaps the curl's +y axis toward the pointer in one step, with no lerp.
    /// </summary>
    void Move2DAtMouseDirection(Transform compaired)
    {
        Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - compaired.position;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Euler(0f, 0f, rotZ - 90);
    }

    /// <summary>
    /// For a transform rotated only about z, forward stays (0,0,1), so subtracting it changes only
    /// z, which Atan2 ignores. The curl therefore turns toward the swipe's x and y direction,
    /// lerping 20% per call.
    /// </summary>
    void Move2DAtMouseDirection(Transform compaired, Vector3 swipeWector)
    {
        Vector3 dir = swipeWector - compaired.transform.forward;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rotZ - 90), 0.2f);
    }

    /// <summary>
    /// Subtracting transform.up changes x and y, so the result depends on the current rotation.
    /// With up (0,1) and a swipe of (1,0), the direction is (1,-1), Atan2 gives -45 and the target
    /// z is -135, reached 5% per call.
    /// </summary>
    void Move2DAtMouseDirectionForScissors(Transform compaired, Vector3 swipeWector)
    {
        Vector3 dir = swipeWector - compaired.transform.up;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rotZ - 90), 0.05f);
    }

    /// <summary>
    /// The extra -180 points the curl's +y axis away from the pointer, so hair blows away from the
    /// dryer. Each child bubble is then pushed, and the tally drops once per child on every call,
    /// which means every frame the dryer touches the curl.
    /// </summary>
    void Look2DBackwardsToMouse(Transform compaired)
    {
        Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - compaired.position;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rotZ - 90 - 180), _rotationSpeed);

        for (int i = 0; i < compaired.childCount; i++)
        {
            Look2DBackwardsToMouseBubble(compaired.GetChild(i).gameObject.transform);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Translate uses Space.Self by default, so this object's world up vector is applied in the
    /// bubble's local axes. It moves at 10 units per second before the WashOff trigger fires.
    /// </summary>
    void Look2DBackwardsToMouseBubble(Transform compaired)
    {
        Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - compaired.position;
        dir.Normalize();

        float rotZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rotZ - 90 - 180), _rotationSpeed);
        compaired.transform.Translate(transform.up * Time.deltaTime * 10f);
        compaired.gameObject.GetComponent<Animator>().SetTrigger("WashOff");
    }

    /// <summary>
    /// Toggles only the renderers. The GameObjects and their colliders stay active.
    /// </summary>
    void SetInactiveCurlsActivationState(bool state)
    {
        foreach (Transform cur in _inactiveCurls)
        {
            cur.gameObject.GetComponent<SpriteRenderer>().enabled = state;
        }
    }

    /// <summary>
    /// Hides the sprite but leaves the collider, so Grow can still find the curl under the pointer
    /// and bring it back.
    /// </summary>
    void Deactivate(Collider2D hairTouched)
    {
        hairTouched.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        _inactiveCurls.Add(hairTouched.transform);
    }

    /// <summary>
    /// Shows the sprite and drops one matching entry from _inactiveCurls.
    /// </summary>
    void Activate(Collider2D hairTouched)
    {
        hairTouched.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        _inactiveCurls.Remove(hairTouched.transform);
    }

    /// <summary>
    /// Shortens the curl in proportion to how far the touch is from its start point. With a maximum
    /// distance of 2, a touch at distance 1 gives 50 percent, so a length of 0.8 becomes 0.4. A
    /// result below _minLength is clamped to it, and touches at or beyond the maximum distance
    /// leave the length unchanged.
    /// </summary>
    void Cut(Collider2D hairTouched, Vector3 mousePos)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_CUTTING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_CUTTING]);

        // The start point and maximum distance come from HairStartInform after GetPositons is
        // called.
        HairStartInform hairProps = hairTouched.gameObject.GetComponent<HairStartInform>();
        hairProps.GetPositons();
        float maxDist = hairProps.GetMaxDistance();
        float dist = Vector3.Distance(hairProps.GetStartPoint(), mousePos);

        if (dist < maxDist)
        {
            float percentPos = dist * 100 / maxDist;

            float hairLength = hairTouched.gameObject.transform.localScale.y;
            float newHairLength = hairLength * percentPos / 100;

            if (newHairLength >= _minLength)
            {
                // The z scale is set to 0 along with the new y length.
                hairTouched.gameObject.transform.localScale = new Vector3(hairTouched.gameObject.transform.localScale.x, newHairLength, 0f);
            }
            else {
                newHairLength = _minLength;
                hairTouched.gameObject.transform.localScale = new Vector3(hairTouched.gameObject.transform.localScale.x, newHairLength, 0f);
            }
        }
        // 0.051 sits just above the 0.05 stub length Grow uses when it reveals a hidden curl. A
        // loose piece is spawned only when the curl is longer than that stub and still visible,
        // and the createHairPart gate then throttles it.
        if (hairTouched.transform.localScale.y > 0.051f && hairTouched.gameObject.GetComponent<SpriteRenderer>().enabled)
        {
            CreateHairPart(hairTouched);
        }

        // Touching a curl with scissors sends every child bubble its Death trigger and lowers the
        // tally once per child.
        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Spawns the falling piece before Deactivate, while the sprite is still enabled, and then
    /// hides the curl on every touch.
    /// </summary>
    void Shave(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_SHAVING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_SHAVING]);

        if (hairTouched.gameObject.GetComponent<SpriteRenderer>().enabled)
        {
            CreateHairPart(hairTouched);
        }

        Deactivate(hairTouched);
        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Lerps the length toward _maxLength by _growingSpeed. A length of 0.5 with a maximum of 1 and
    /// a speed of 0.1 becomes 0.55. A hidden curl is not grown on this call; it is reset to a 0.05
    /// stub at its start rotation and shown, so it grows from there on later frames.
    /// </summary>
    void Grow(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_GROWING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_GROWING]);

        float resizedLength = Mathf.Lerp(hairTouched.transform.localScale.y, _maxLength, _growingSpeed);

        if (IsInRange(resizedLength))
        {
            bool state = hairTouched.gameObject.GetComponent<SpriteRenderer>().enabled;
            if (!state)
            {
                hairTouched.transform.localScale = new Vector3(hairTouched.transform.localScale.x, 0.05f, 0f);
                hairTouched.transform.rotation = hairTouched.gameObject.GetComponent<HairStartInform>().startRotation;
            }
            else {
                // The two-argument Vector3 constructor sets z to 0.
                hairTouched.transform.localScale = new Vector3(hairTouched.transform.localScale.x, 1f * resizedLength);
            }
        }

        // Membership is checked first so Activate only removes a curl that is actually listed.
        if (_inactiveCurls.Contains(hairTouched.transform))
        {
            Activate(hairTouched);
        }

        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Starts the wash-off animation on every child bubble and adds the curl once to _washedCurls,
    /// so Update begins pulling it downward.
    /// </summary>
    void Wash(Collider2D hairTouched)
    {
        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            WashOffBubbles(hairTouched.transform.GetChild(i).gameObject);
        }

        if (!_washedCurls.Contains(hairTouched.transform))
        {
            _washedCurls.Add(hairTouched.transform);
        }
    }

    /// <summary>
    /// Removing the curl from _washedCurls stops Update's downward pull. The curl is then flipped
    /// at random and turned away from the pointer.
    /// </summary>
    void Dry(Collider2D hairTouched)
    {
        if (_washedCurls.Contains(hairTouched.transform))
        {
            _washedCurls.Remove(hairTouched.transform);
        }

        RotateHairs(hairTouched.gameObject.GetComponent<SpriteRenderer>());
        Look2DBackwardsToMouse(hairTouched.transform);
    }

    /// <summary>
    /// Turns the curl toward the pointer, swaps in the straight sprite and kills its bubbles.
    /// </summary>
    void Straight(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_STRAIGHTENING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_STRAIGHTENING]);

        Look2DAtMouse(hairTouched.transform);
        hairTouched.GetComponent<SpriteRenderer>().sprite = _stragihtCurlSprite;

        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Turns the curl toward the pointer, swaps in the screwed sprite and sends Death to its
    /// bubbles.
    /// </summary>
    void Screw(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_SCREWING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_SCREWING]);

        Look2DAtMouse(hairTouched.transform);
        hairTouched.GetComponent<SpriteRenderer>().sprite = _screwedCurlSprite;

        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Tints the curl with the colour currently chosen in ColourPanelController, then sends Death
    /// to the curl's bubbles and lowers the tally for each.
    /// </summary>
    void Color(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_COLORING]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_COLORING]);

        hairTouched.GetComponent<SpriteRenderer>().color = ColourPanelController.colour;

        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Combing cancels the washed state, turns the curl toward the swipe direction and clears its
    /// bubbles.
    /// </summary>
    void Comb(Collider2D hairTouched, Vector3 swipeWector)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_COMB]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_COMB]);

        if (_washedCurls.Contains(hairTouched.transform))
        {
            _washedCurls.Remove(hairTouched.transform);
        }
        Move2DAtMouseDirection(hairTouched.transform,swipeWector);

        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }
    }

    /// <summary>
    /// Cancels the washed state, kills the bubbles, then snaps the curl to face the pointer.
    /// </summary>
    void Towel(Collider2D hairTouched)
    {
        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_TOWEL]))
            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_TOWEL]);

        if (_washedCurls.Contains(hairTouched.transform))
        {
            _washedCurls.Remove(hairTouched.transform);
        }
        for (int i = 0; i < hairTouched.transform.childCount; i++)
        {
            DestroyBubble(hairTouched.transform.GetChild(i).gameObject);
            CheckBubblesDecrement();
        }Move2DAtMouseDirection(hairTouched.transform);
    }

    /// <summary>
    /// Adds one bubble as a child of the curl while the gate is open and the curl has fewer than 5
    /// children. The bubble gets a random z rotation from 0 to 359 and a local scale of 2 set after
    /// parenting, so it is relative to the curl's scale. It copies the curl's layer, and starting
    /// the timer lets Update reopen the gate after delay.
    /// </summary>
    void Foam(Collider2D hairTouched, Vector3 mousePos)
    {
        if (createBubble)
        {
            if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_FOAM]))
                AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_FOAM]);
            if (hairTouched.transform.childCount < 5)
            {
                countBubbles++;
                int rand = Random.Range(0, 360);
                GameObject foam = Instantiate(foamBrefab, mousePos, Quaternion.identity);
                foam.transform.SetParent(hairTouched.gameObject.transform);
                foam.transform.eulerAngles = new Vector3(0, 0, rand);
                foam.transform.localScale = new Vector3(2f, 2f, 1f);
                foam.layer = hairTouched.gameObject.layer;
                startTimer = true;
                createBubble = false;
            }
        }
    }

    /// <summary>
    /// Only fires the Death trigger; the object itself is not destroyed here.
    /// </summary>
    void DestroyBubble(GameObject bubbleTouched)
    {
        bubbleTouched.GetComponent<Animator>().SetTrigger("Death");
    }

    /// <summary>
    /// Zeroes the tally and destroys every "Foam"-tagged object in the scene, not just this
    /// object's children.
    /// </summary>
    void DestroyAllBubbles()
    {
        countBubbles = 0;
        var bubbles = GameObject.FindGameObjectsWithTag("Foam");
        if(bubbles.Length > 0)
        {
            foreach (var bubble in bubbles)
            {
                Destroy(bubble);
            }
        }

    }

    void DestroyBubbleByDrying(Collider2D bubbleTouched)
    {
        Look2DBackwardsToMouseBubble(bubbleTouched.transform);
        bubbleTouched.gameObject.GetComponent<Animator>().SetTrigger("Death");
    }

    /// <summary>
    /// Rotation is reset to identity before the WashOff trigger, and the tally drops by one.
    /// </summary>
    void WashOffBubbles(GameObject bubbleTouched)
    {
        bubbleTouched.transform.rotation = Quaternion.Euler(Vector3.zero);
        bubbleTouched.GetComponent<Animator>().SetTrigger("WashOff");
        CheckBubblesDecrement();
    }

    /// <summary>
    /// Keeps the tally from going negative when more removals are counted than bubbles were
    /// created.
    /// </summary>
    void CheckBubblesDecrement()
    {
        countBubbles--;
        if (countBubbles < 0)
        {
            countBubbles = 0;
        }
    }

    /// <summary>
    /// Spawns one unparented loose piece at the pointer's world position with z 0, copying the
    /// curl's rotation and tint. It also closes the gate and starts the timer.
    /// </summary>
    void CreateHairPart(Collider2D hairTouched)
    {
        if (createHairPart)
        {
            startTimer = true;
            createHairPart = false;
            Vector3 hairPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); hairPos.z = 0f;
            GameObject hairPart = Instantiate(HairPart, hairPos, Quaternion.identity);
            hairPart.transform.rotation = hairTouched.transform.rotation;
            hairPart.gameObject.GetComponent<SpriteRenderer>().color = hairTouched.gameObject.GetComponent<SpriteRenderer>().color;
        }
    }

    void ShowDust()
    {
        DOVirtual.DelayedCall(0.3f, delegate ()
        {
        });
    }

    /// <summary>
    /// Returns true as soon as any collider is tagged "Golova", and false for an empty array.
    /// </summary>
    bool CheckHeadTouch(Collider2D[] collidersTouched)
    {
        for (int i = 0; i < collidersTouched.Length; i++)
        {
            if (collidersTouched[i].gameObject.tag.Equals("Golova"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns a new array of the colliders on the given layer; it is empty when none match.
    /// </summary>
    Collider2D[] GetHairsByLayer(Collider2D[] collidersTouched, int layer)
    {
        List<Collider2D> _hairs = new List<Collider2D>();
        for (int i = 0; i < collidersTouched.Length; i++)
        {
            if (collidersTouched[i].gameObject.layer == layer)
            {
                _hairs.Add(collidersTouched[i]);
            }
        }

        return _hairs.ToArray();
    }

    /// <summary>
    /// Update runs in this order: timers, the pull on washed curls, the foam cap, then press, hold
    /// and release. On the frame of a press, GetMouseButtonDown and GetMouseButton are both true,
    /// so the tool instances exist before the hold branch uses them.
    /// </summary>
    private void Update()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); mousePos.z = 0f;
        if (startTimer)
        {
            timer += Time.deltaTime;
        }
        // startTimer is never cleared in this class, so once set, timer keeps counting and reopens
        // both gates each time it passes delay.
        if (timer > delay)
        {
            createBubble = true;
            createHairPart = true;
            timer = 0;
        }

        if (startTimer2)
        {
            timer2 += Time.deltaTime;
        }

        // After the wait, the client's animation is refreshed from the current _animState.
        // startTimer2 is cleared here and turned back on by SetAnim itself.
        if (timer2 > timeForWaitAnimChange && canChangeAnim)
        {
            startTimer2 = false;
            ResetTriggers();
            SetAnim();
            timer2 = 0;
        }

        if (_washedCurls.Count > 0)
        {
            foreach (Transform washedCurl in _washedCurls)
            {
                // Lerping by _rotationSpeed each frame pulls a washed curl toward z -180 by a
                // fixed fraction of the remaining angle.
                washedCurl.rotation = Quaternion.Lerp(washedCurl.rotation, Quaternion.Euler(new Vector3(0f, 0f, -180f)), _rotationSpeed);
            }
        }

        // Caps the foam in foam mode. Past 200 counted bubbles, one "Foam"-tagged object is
        // destroyed and the tally lowered each frame.
        if(MainGameController.Instance.mode == Mode.MODE_FOAM && countBubbles > 200)
        {
            CheckBubblesDecrement();
            var foam = GameObject.FindGameObjectWithTag("Foam");
            if(foam != null)
            {
                Destroy(foam);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            StopAllCoroutines();
            // The 0.1-second delay lets the hold branch in this same frame set _animState for the
            // chosen tool before SetAnim reads it.
            DOVirtual.DelayedCall(0.1f, delegate () { SetAnim(); });
            // Only cutting, washing, drying and colouring have visuals to spawn on press.
            switch (MainGameController.Instance.mode)
            {
                case Mode.MODE_CUTTING:
                    line = Instantiate(Line);
                    break;
                case Mode.MODE_WASHING:
                    shower = Instantiate(Shower);
                    break;
                case Mode.MODE_DRYING:
                    dryer = Instantiate(Dryer);
                    wind = Instantiate(Wind);
                    break;
                case Mode.MODE_COLORING:
                    dust = Instantiate(Dust);
                    break;
            }            
        }

        if (Input.GetMouseButton(0))
        {
            // A pointer over a UI element is ignored. For touch the first finger's id is passed,
            // and -1 means the mouse.
            if (EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
            {
            }
            else {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); touchPos.z = 0f;

                if (!Stars.isPlaying)
                    Stars.Play();

                // The stars trail the pointer, closing 10% of the gap each frame.
                Stars.transform.position = Vector3.Lerp(Stars.transform.position, touchPos, 0.1f);
                switch (MainGameController.Instance.mode)
                {
                    case Mode.MODE_CUTTING:
                        _animState = AnimStates.Discontent;
                        delay = 0.2f;
                        line.transform.position = touchPos;
                        swipeCheckScissors = true;
                        Collider2D[] collidersTouchedScissors = Physics2D.OverlapCircleAll(touchPos, 0.25f);
                        
                        // When the head collider is under the scissors, only curls on layer 0 are
                        // cut. Otherwise every "Hair" collider in the 0.25 radius is cut.
                        if (collidersTouchedScissors.Length > 0)
                        {
                            if (CheckHeadTouch(collidersTouchedScissors))
                            {
                                Collider2D[] hairsIn = GetHairsByLayer(collidersTouchedScissors, 0);
                                if(hairsIn.Length > 0)
                                {
                                    foreach (var hair in hairsIn)
                                    {
                                        if (hair.gameObject.tag.Equals("Hair"))
                                        {
                                            Cut(hair, touchPos);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (var hair in collidersTouchedScissors)
                                {
                                    if (hair.gameObject.tag.Equals("Hair"))
                                    {
                                        Cut(hair, touchPos);
                                    }
                                }
                            }
                        }
                        break;
                    case Mode.MODE_SHAVING:
                        _animState = AnimStates.Discontent;
                        Collider2D[] collidersTouchedShaving = Physics2D.OverlapCircleAll(touchPos,0.25f);
                        foreach (var hair in collidersTouchedShaving)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Shave(hair);
                            }
                        }
                        break;
                    case Mode.MODE_GROWING:
                        _animState = AnimStates.Amaze;
                        Collider2D[] collidersTouchedGrowing = Physics2D.OverlapCircleAll(touchPos,0.25f);
                        foreach (var hair in collidersTouchedGrowing)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Grow(hair);
                            }
                        }
                        break;
                    case Mode.MODE_WASHING:
                        _animState = AnimStates.Pleasure;
                        delay = 0.01f;
                        shower.transform.position = Vector3.Lerp(shower.transform.position, touchPos, 0.3f);
                        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_WASHING]))
                            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_WASHING]);

                        // A 1 by 1 box at 22 degrees is cast downward from the touch point. With
                        // no distance given it runs without limit, so it hits curls anywhere below
                        // the pointer in that column.
                        RaycastHit2D[] raycastsHitWash = Physics2D.BoxCastAll(touchPos, new Vector2(1f, 1f), 22f, Vector3.down);
                        foreach (var hair in raycastsHitWash)
                        {
                            if (hair.transform.gameObject.tag.Equals("Hair"))
                            {
                                Wash(hair.collider);
                            }
                        }
                        break;
                    case Mode.MODE_DRYING:
                        _animState = AnimStates.Fen;
                        wind.transform.position = Vector3.Lerp(wind.transform.position, touchPos, 0.3f);
                        dryer.transform.position = Vector3.Lerp(dryer.transform.position, touchPos, 0.3f);

                        if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_DRYING]))
                            AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_DRYING]);

                        // The dryer and wind are turned to face the head's centre point while they
                        // follow the pointer.
                        LookAtObject(dryer, PointCenterHairs);
                        LookAtObject(wind, PointCenterHairs);
                        // The 15-unit radius dries curls far around the pointer, not only those
                        // directly under it.
                        Collider2D[] collidersTouchedDrying = Physics2D.OverlapCircleAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), 15f);
                        foreach (var hair in collidersTouchedDrying)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Dry(hair);
                            }
                        }
                        break;
                    case Mode.MODE_STRAIGHTENING:
                        _animState = AnimStates.Amaze;

                        // Straightening, screwing and colouring use a small 0.05 radius, so only
                        // curls almost under the pointer change.
                        Collider2D[] collidersTouchedStraighten = Physics2D.OverlapCircleAll(touchPos, 0.05f);
                        foreach (var hair in collidersTouchedStraighten)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Straight(hair);
                            }
                        }
                        break;
                    case Mode.MODE_SCREWING:
                        _animState = AnimStates.Amaze;

                        Collider2D[] collidersTouchedScrew = Physics2D.OverlapCircleAll(touchPos, 0.05f);
                        foreach (var hair in collidersTouchedScrew)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Screw(hair);
                            }
                        }
                        break;
                    case Mode.MODE_COLORING:
                        _animState = AnimStates.Amaze;
                        dust.transform.position = Vector3.Lerp(dust.transform.position, touchPos, 0.1f);
                        var dustPS = dust.GetComponent<ParticleSystem>();
                        if (!dustPS.isPlaying)
                            dustPS.Play();

                        // The dust particles take the same colour the curls are tinted with.
                        dustPS.startColor = ColourPanelController.colour;
                        Collider2D[] collidersTouchedColoring = Physics2D.OverlapCircleAll(touchPos, 0.05f);
                        foreach (var hair in collidersTouchedColoring)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Color(hair);
                            }
                        }
                        break;
                    case Mode.MODE_COMB:
                        _animState = AnimStates.Idel;
                        // Comb does nothing per frame itself; setting this flag lets
                        // EasyTouch_On_Swipe do the combing.
                        swipeCheckComb = true;
                        break;
                    case Mode.MODE_TOWEL:
                        _animState = AnimStates.Pleasure;
                        Collider2D[] collidersTouchedTowel = Physics2D.OverlapCircleAll(touchPos, 0.25f);
                        foreach (var hair in collidersTouchedTowel)
                        {
                            if (hair.gameObject.tag.Equals("Hair"))
                            {
                                Towel(hair);
                            }
                        }
                        break;
                    case Mode.MODE_FOAM:
                        _animState = AnimStates.Pleasure;
                        var collidersTouchedFoam = Physics2D.OverlapCircleAll(touchPos, 0.1f);
                        // The same head rule as cutting applies, with a 0.1 radius: curls on layer
                        // 0 only when the head is touched.
                        if (collidersTouchedFoam.Length > 0)
                        {
                            if (CheckHeadTouch(collidersTouchedFoam))
                            {
                                Collider2D[] hairs = GetHairsByLayer(collidersTouchedFoam, 0);
                                foreach (var hair in hairs)
                                {
                                    if (hair.gameObject.tag.Equals("Hair"))
                                    {
                                        Foam(hair, touchPos);
                                    }
                                }
                            }
                            else {
                                foreach (var hair in collidersTouchedFoam)
                                {
                                    if (hair.gameObject.tag.Equals("Hair"))
                                    {
                                        Foam(hair, touchPos);
                                    }
                                }
                            }
                        }
                        break;

                    case Mode.MODE_ELIXIR:
                        // Elixir only records that the pointer is exactly over a curl and starts
                        // its sound. The effect happens on release.
                        var collidersTouchedElixir = Physics2D.OverlapPointAll(touchPos);
                        if (collidersTouchedElixir.Length > 0)
                        {

                            for (int i = 0; i < collidersTouchedElixir.Length; i++)
                            {
                                if (collidersTouchedElixir[i].gameObject.tag.Equals("Hair"))
                                {
                                    if (!AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_ELIXIR]))
                                        AudioPlayer.Instance.Play(instrumentsSounds[Mode.MODE_ELIXIR]);
                                    elixirOnHair = true;
                                    break;
                                }
                            }
                        }

                        break;

                    default:
                        break;
                }

            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Drying and shaving sounds are stopped on release; the other tool sounds are not
            // stopped here.
            if (AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_DRYING]))
                AudioPlayer.Instance.Stop(instrumentsSounds[Mode.MODE_DRYING]);
            if (AudioPlayer.Instance.IsSoundPlaying(instrumentsSounds[Mode.MODE_SHAVING]))
                AudioPlayer.Instance.Stop(instrumentsSounds[Mode.MODE_SHAVING]);

            if (canChangeAnim)
                _animState = AnimStates.Idel;

            DeactivateAllInstruments();
            if(MainGameController.Instance.mode == Mode.MODE_ELIXIR)
            {
                // On release with elixir on hair, the explosion clip plays and
                // InSalonSceneController applies the hairstyle. All bubbles are removed one second
                // later.
                if(elixirOnHair)
                {
                    AudioPlayer.Instance.Play(explosion);
                    elixirOnHair = false;
                    InSalonSceneController.Instance.PlayExplosionAndSetHairstyle();
                    DOVirtual.DelayedCall(1.0f, delegate () {
                        DestroyAllBubbles();
                    });
                }
            }
        }
    }

    /// <summary>
    /// Runs when the level finishes. It clears the tools, blocks further animation changes and
    /// stops the refresh timer.
    /// </summary>
    void StopSetAnim()
    {
        DeactivateAllInstruments();
        canChangeAnim = false;
        ResetTriggers();
        startTimer2 = false;
        timer2 = 0;
    }

    /// <summary>
    /// Restarts the refresh timer and plays the animation for _animState. This class never assigns
    /// setAnim, so it stays false and the switch always runs. DOTween.Kill(1) cancels any pending
    /// voice call tagged with id 1, so only the latest reaction speaks.
    /// </summary>
    void SetAnim()
    {
        startTimer2 = true;
        ResetTriggers();
        if (!setAnim)
        {
            switch (_animState)
            {
                case AnimStates.Pleasure:
                    DOTween.Kill(1);
                    timeForWaitAnimChange = 10f;
                    pers.SetAnimation("Pleasure");
                    DOVirtual.DelayedCall(1f, delegate () {
                        PlayPersVoise(sexClient, AnimStates.Pleasure);
                    }).id = 1;
                    break;
                case AnimStates.Idel:
                    DOTween.Kill(1);
                    timeForWaitAnimChange = 10f;
                    pers.SetAnimation("Idle1");
                    break;
                case AnimStates.Amaze:
                    DOTween.Kill(1);
                    timeForWaitAnimChange = 10f;
                    pers.SetAnimation("Amaze");
                    DOVirtual.DelayedCall(1f, delegate () {
                        PlayPersVoise(sexClient, AnimStates.Amaze);
                    }).id = 1;
                    break;
                case AnimStates.Discontent:
                    DOTween.Kill(1);
                    timeForWaitAnimChange = 10f;
                    pers.SetAnimation("Discontent");
                    // Discontent waits 3 seconds before its voice; the other reactions wait 1
                    // second.
                    DOVirtual.DelayedCall(3f, delegate () {
                        PlayPersVoise(sexClient, AnimStates.Discontent);
                    }).id = 1;
                    break;
                case AnimStates.Fen:
                    DOTween.Kill(1);
                    // The Fen state refreshes every 3 seconds instead of 10, so the drying
                    // reaction repeats while the dryer is held.
                    timeForWaitAnimChange = 3f;
                    pers.SetAnimation("Fen");
                    DOVirtual.DelayedCall(1f, delegate () {
                        PlayPersVoise(sexClient, AnimStates.Fen);
                    }).id = 1;
                    break;
                default:
                    break;
            }
        }
    }

    void ResetTriggers()
    {
        pers.ResetTriggers();
    }

    /// <summary>
    /// Clears both swipe flags, stops the stars and destroys each tool instance that still exists.
    /// Unity's overloaded null check treats destroyed objects as null, so repeated calls skip them.
    /// </summary>
    void DeactivateAllInstruments()
    {
        swipeCheckComb = false;
        swipeCheckScissors = false;
        
        if (dust != null)
            Destroy(dust);
        if (Stars.isPlaying)
            Stars.Stop();

        if (line != null)
            Destroy(line);
        if (dryer != null)
            Destroy(dryer);
        if (shower != null)
            Destroy(shower);
        if (wind != null)
            Destroy(wind);
    }

    /// <summary>
    /// The argument is ignored. Setting the mode to none makes Update's press and hold switches do
    /// nothing until another mode is chosen.
    /// </summary>
    void HideAllInstruments(bool isHide)
    {
        MainGameController.Instance.mode = Mode.MODE_NONE;
    }
}
