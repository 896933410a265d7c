/*
 * Runs the street exit scene where the finished client leaves by car. Start plays the music and a
 * looping crowd clip, sets idle triggers on the shadow crowd, and chains timed steps: the doors
 * open, the client appears while flashes and cheering start, then a random car drives in and the
 * doors close. When AHaracterController raises comeUpToCar, FinishLevel runs 2 s later: it stops
 * the flashes, drives the car out and picks the next scene. currentCar is shared between these
 * steps, so InstantiateCar must run before FinishLevel.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;

public class OutInStreetSceneController : MonoBehaviour
{
    public Animator doorsAnimation;
    public Animator flashAnimations;
    public RandomCharacterSelection randomCharacter;
    public List<Animator> shadowLeft;
    public List<Animator> shadowRight;
    public List<Animator> shadowCenter;
    public List<GameObject> carsPrefabs;

    /// <summary>
    /// The car spawned by InstantiateCar; CarMove and FinishLevel act on it, so both need
    /// InstantiateCar to have run first.
    /// </summary>
    private GameObject currentCar;

    /// <summary>
    /// Scene markers looked up by name in Start; the car drives to center_pos on arrival and to
    /// out_pos when the level finishes.
    /// </summary>
    private GameObject center_pos;
    private GameObject out_pos;

    void Start()
    {
        AudioPlayer.Instance.Stop();
        AudioController.ReleaseStreams();
        AudioController.PlayMusic("Loop 7 song");
        AudioController.SetMusicVolume(0.3f);

        AudioPlayer.Instance.Play("tolpa vozle dvery", 0f, true);

        center_pos = GameObject.Find("centerPosCar");
        out_pos = GameObject.Find("outPosCar");
        
        SetAnimsForShadowPeoples();

        // Nested 2 s delays: the doors open at 2 s, the client appears and the crowd cheers at 4
        // s, and the car arrives while the doors close at 6 s.
        DOVirtual.DelayedCall(2.0f, () =>
        {
            doorsAnimation.SetTrigger("Opening");
            DOVirtual.DelayedCall(2.0f, () =>
            {
                randomCharacter.InstantiateFinishedClientOutSalon();

                // Flashes repeat every 0.2 s until FinishLevel cancels them by name.
                InvokeRepeating("GoFlashes", 0.0f, 0.2f);
                HappyShadowPeople();

                DOVirtual.DelayedCall(2.0f, () =>
                {
                    InstantiateCar();
                    doorsAnimation.SetTrigger("Closing");
                });
            });
        });
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed controller stops
        // receiving comeUpToCar.
        AHaracterController.comeUpToCar += DelayedFinishLevel;
    }
 
    void OnDisable()
    {
        AHaracterController.comeUpToCar -= DelayedFinishLevel;
    }

    public void FinishLevel()
    {
        CancelInvoke("GoFlashes");
        // The scene change below fires 2 s in, before the 3 s drive-out tween has finished.
        CarMove(out_pos.transform);
        
        DOVirtual.DelayedCall(2.0f, () =>
        {
            MainGameController.Instance.firstPlay = true;
            // When countClient equals countClientToCompare and is neither 3 nor 8, PurchaseScene
            // loads if Admob is enabled; every other case loads OutSalon. For example, countClient
            // 5 against 5 with Admob on goes to PurchaseScene, while countClient 3 always goes to
            // OutSalon.
            if (MainGameController.Instance.countClient == MainGameController.Instance.countClientToCompare && MainGameController.Instance.countClient != 3 
                && MainGameController.Instance.countClient != 8)
            {
                if (ManagerGoogle.Instance.IsAdmobEnabled())
                {
                    PrototypeHelpers.ChangeLevel(Scenes.PurchaseScene);
                }
                else
                {
                    PrototypeHelpers.ChangeLevel(Scenes.OutSalon);
                }
            }
            else
            {
                PrototypeHelpers.ChangeLevel(Scenes.OutSalon);
            }   
        });
    }

    void DelayedFinishLevel()
    {
        DOVirtual.DelayedCall(2.0f, () =>
        {
            FinishLevel();
        });
    }
    
    void GoFlashes()
    {
        // Integer Random.Range excludes the upper bound, so Status is 1, 2 or 3.
        var value = Random.Range(1, 4);
        flashAnimations.SetFloat("Status", value);
    }

    void SetAnimsForShadowPeoples()
    {
        // Only the first Count/2 entries of each list get a trigger, Idle2 on even and Idle3 on
        // odd indices; with 5 animators, only indices 0 and 1 are set.
        for (int i=0; i<shadowLeft.Count/2; i++)
        {
            if (i % 2 == 0)
            {
                shadowLeft[i].SetTrigger("Idle2");
            }
            else if (i % 2 != 0)
            {
                shadowLeft[i].SetTrigger("Idle3"); 
            }
        }

        for (int i=0; i<shadowRight.Count/2; i++)
        {
            if (i % 2 == 0)
            {
                shadowRight[i].SetTrigger("Idle2");
            }
            else if (i % 2 != 0)
            {
                shadowRight[i].SetTrigger("Idle3"); 
            }
        }

        for (int i = 0; i < shadowCenter.Count / 2; i++)
        {
            if (i % 2 == 0)
            {
                shadowCenter[i].SetTrigger("Idle2");
            }
            else if (i % 2 != 0)
            {
                shadowCenter[i].SetTrigger("Idle3"); 
            }
        }
    }

    void HappyShadowPeople()
    {
        AudioPlayer.Instance.Stop("tolpa vozle dvery");
        
        AudioPlayer.Instance.Play("audience", 0f, true);
        // Uses the same first-half rule as SetAnimsForShadowPeoples, with Happy on even and Hand
        // on odd indices.
        for (int i=0; i<shadowLeft.Count/2; i++)
        {
            if (i % 2 == 0)
            {
                shadowLeft[i].SetTrigger("Happy");
            }

            if (i % 2 != 0)
            {
                shadowLeft[i].SetTrigger("Hand");
            }
        }

        for (int i=0; i<shadowRight.Count/2; i++)
        {
            if (i % 2 == 0)
            {
                shadowRight[i].SetTrigger("Happy");
            }

            if (i % 2 != 0)
            {
                shadowRight[i].SetTrigger("Hand");
            }
        }
        
        for (int i=0; i<shadowCenter.Count/2; i++)
        {
            if (i % 2 == 0)
            {
                shadowCenter[i].SetTrigger("Happy");
            }

            if (i % 2 != 0)
            {
                shadowCenter[i].SetTrigger("Hand");
            }
        }

    }

    public void InstantiateCar()
    {
        // Needs at least one prefab. The car spawns to the side at (8, -5.4, 0) and then drives to
        // the centre marker.
        var index = Random.Range(0, carsPrefabs.Count);
        currentCar = Instantiate(carsPrefabs[index]);
        currentCar.transform.position = new Vector3(8f, -5.4f, 0f);

        CarMove(center_pos.transform);
    }

    void CarMove(Transform position)
    {
        currentCar.GetComponent<Animator>().SetTrigger("Move");
        
        // Both drives last 3 s. On completion Move is reset before Idle is set, so a pending Move
        // trigger does not restart the drive animation.
        currentCar.transform.DOMove(position.transform.position, 3.0f)
            .OnComplete(() =>
            {
                currentCar.GetComponent<Animator>().ResetTrigger("Move");
                currentCar.GetComponent<Animator>().SetTrigger("Idle");
            });
    }

    void ko()
    {
        currentCar.GetComponent<Animator>().ResetTrigger("Move");
        currentCar.GetComponent<Animator>().SetTrigger("Idle");
    }
}
