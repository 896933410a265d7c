/*
 * Drives a character that now and then talks, plays one of several move animations or turns on a
 * wind object that blows nearby hair sprites around, while each child curl sways slightly every
 * frame. Start gathers the child transforms and, after two seconds, plays a voice line and
 * schedules PlayRandAnim every ten seconds. PlayRandAnim picks an action other than the last one.
 * The dryer action sets GoWind, which makes Update find Hair-tagged colliders near Wind and turn
 * them through Dry until a five-second timer switches the wind off.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HairHippi : MonoBehaviour
{
    [SerializeField] private Animator hippiAnimator;
    [SerializeField] private GameObject Wind;
  
    private List<Transform> _curls = null;
    private List<Transform> _inactiveCurls = null;
    
    private List<Transform> _washedCurls = null;
    private List<Transform> _comparedCurls = null;

    private Transform PointCenterHairs;
    private Transform Head;
    
    [SerializeField]
    private float _rotationSpeed;
    [SerializeField]
    private Mode _mode;


    private bool GoWind;

    /// <summary>
    /// Number of the action last chosen by PlayRandAnim; it starts at 0, outside the 1 to 4 range,
    /// so the first roll is always accepted.
    /// </summary>
    int lastIndex;
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }


    private void RotateHairs(SpriteRenderer compaired)
    {
        // Random.Range with ints excludes the upper bound, so this is 0 or 1, a coin toss for
        // mirroring the sprite each time it is hit.
        int randDirection = Random.Range(0, 2);

        if (randDirection == 0)
        {
            compaired.flipX = true;
        }
        else
        {
            compaired.flipX = false;
        }

    }
    private void Look2DBackwardsToMouse(Transform compaired, Transform dryer)
    {
        Vector3 difference = dryer.position - compaired.position; // Определитель разницу 
        difference.Normalize(); //нормализирует

        float rot_z = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg; //ищет угол поворота взависимости разницы
        // The target angle rot_z - 270 equals rot_z + 90, which points the sprite's up axis away
        // from the dryer: with the dryer straight to the right, rot_z is 0 and the up axis ends up
        // pointing left. Lerp moves a fixed fraction _rotationSpeed of the remaining turn on each
        // call.
        compaired.rotation = Quaternion.Lerp(compaired.rotation, Quaternion.Euler(0f, 0f, rot_z - 90f - 180f), _rotationSpeed);
    }


    private void Dry(Collider2D hairTouched, Transform dryer)
    {
        //Look at Position
        RotateHairs(hairTouched.gameObject.GetComponent<SpriteRenderer>());
        Look2DBackwardsToMouse(hairTouched.transform, dryer);
    }
    private void Start()
    {
        PointCenterHairs = GameObject.FindGameObjectWithTag("CenterHead").transform;
        Head = GameObject.FindGameObjectWithTag("Golova").transform;

        _mode = Mode.MODE_NONE;

        //--------------Init List Of Hairs----------------------
        _curls = new List<Transform>();
        _inactiveCurls = new List<Transform>();
        _washedCurls = new List<Transform>();
        


        // Iterating a Transform visits its direct children; inactive ones are kept in _curls too,
        // so the sway in Update moves them as well.
        foreach (Transform curl in transform)
        {
            _curls.Add(curl);
            if (!curl.gameObject.activeSelf)
            {
                _inactiveCurls.Add(curl);
            }
        }
        //----------------------------------------------------
        
        DOVirtual.DelayedCall(2f, () =>
        {
            float time = RandPhrase() ;
            // The first action starts one second after the value Play returns; InvokeRepeating
            // looks the method up by name, so renaming PlayRandAnim means changing this string.
            InvokeRepeating("PlayRandAnim", time+1, 10f);
        });



    }


    void Update()
    {
        foreach (var curl in _curls)
        {
            Quaternion rot = curl.transform.rotation;
            // Adds sin(5t) * 0.1 degrees on every frame, so each curl drifts back and forth by a
            // small accumulated angle.
            rot.eulerAngles += new Vector3(0f, 0f, Mathf.Sin(Time.time * 5) * 0.1f);

            curl.transform.rotation = rot;
        }


        #region Refactory

        if (GoWind)
        {
            // Every collider within 10 units of the wind object is checked, and only those tagged
            // Hair are turned.
            Collider2D[] hits = Physics2D.OverlapCircleAll(Wind.transform.position, 10f);
            foreach (var hit in hits)
            {
                if (hit.gameObject.tag.Equals("Hair"))
                {
                    Dry(hit, Wind.transform);
                }
            }
        }


        #endregion
       
    }


    #region Animations

    float RandPhrase()
    {
        hippiAnimator.SetTrigger("talk");
        int rand = Random.Range(0, 2);
        return rand == 0 ? AudioPlayer.Instance.Play("hp-1") : AudioPlayer.Instance.Play("hp-2");
    }

    void PlayRandAnim()
    {
        int rand;

        // Rerolls until the value differs from the previous one, so no action plays twice in a
        // row.
        do
        {
            rand = Random.Range(1, 5);
        } while (rand == lastIndex);
        lastIndex = rand;

        switch (rand)
        {
            case 1:
                ResetTriggers();
                PlayDryer();
                break;
            case 2:
                ResetTriggers();
                hippiAnimator.SetTrigger("moov");
                break;
            case 3:
                ResetTriggers();
                hippiAnimator.SetTrigger("moov2");
                break;
            case 4:
                ResetTriggers();
                hippiAnimator.SetTrigger("moov3");
                break;

            default:
                break;
        }
    }


    void PlayDryer()
    {
        GoWind = true;
        Wind.SetActive(true);
      
        hippiAnimator.SetTrigger("Atac");
        // The wind lasts five seconds, shorter than the ten-second repeat, so it is off again
        // before the next action is picked.
        DOVirtual.DelayedCall(5f, () =>
        {
            GoWind = false;
            Wind.SetActive(false);
            ResetTriggers();
            hippiAnimator.SetTrigger("AfterAtac");          
        });
    }

    /// <summary>
    /// Clears all pending triggers so that one set earlier but not yet consumed cannot fire after
    /// the newly chosen animation.
    /// </summary>
    void ResetTriggers()
    {
        hippiAnimator.ResetTrigger("Atac");
        hippiAnimator.ResetTrigger("AfterAtac");
        hippiAnimator.ResetTrigger("moov");
        hippiAnimator.ResetTrigger("moov2");
        hippiAnimator.ResetTrigger("moov3");
        hippiAnimator.ResetTrigger("Idel");
    }
    #endregion
}
