/*
 * Runs the street exit scene where a partner greets the finished client. Awake staggers idle
 * animations for the bystanders, and Start plays the audio and opens and closes the doors around
 * the client's arrival. The rest is driven by AHaracterController events. comeUpToPos picks a
 * partner of the opposite sex and a greeting. partnerComeIn makes the client answer, sends both
 * out, makes the crowd cheer and, 5 s later, destroys the client and changes scene. kindOfGreeting
 * and currentPartner are set in GeneratePerson and read by every later step, so that event must
 * come first.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;

public class OutInStreetSceneController2 : MonoBehaviour
{
    public Animator doorsAnimation;
    public RandomCharacterSelection randomCharacter;
    public List<GameObject> listOfAllPersons;
    /// <summary>
    /// The greeting chosen in GeneratePerson is passed again to both characters in
    /// AfterPartnerComeIn, so both react to the same greeting.
    /// </summary>
    KindOfGreeting kindOfGreeting;
    Sex sexOfPartner;
    GameObject start_pos_part;
    GameObject currentPartner;
    /// <summary>
    /// Partner candidates split by sex; filled once, in GeneratePerson.
    /// </summary>
    List<GameObject> listPersonsMale;
    List<GameObject> listPersonsFemale;
    private Transform outPosClient;
    private Transform outPosPartner;
    
    void Awake()
    {
        // Staggered idle presets at 0, 0.2, 0.5 and 1 s keep the four pairs of bystanders out of
        // step; listOfAllPersons needs at least eight entries.
        Invoke("SetAnimStates5", 0.0f);
        Invoke("SetAnimStates6", 0.2f);
        Invoke("SetAnimStates7", 0.5f);
        Invoke("SetAnimStates8", 1.0f);
    }
    
    void Start()
    {
        AudioPlayer.Instance.Stop();
        AudioController.ReleaseStreams();
        AudioController.PlayMusic("Loop 7 song");
        AudioController.SetMusicVolume(0.3f);
        
        AudioPlayer.Instance.Play("tolpa vozle dvery", 0f, true);

        listPersonsMale = new List<GameObject>();
        listPersonsFemale = new List<GameObject>();
        start_pos_part = GameObject.Find("start_pos_part");

        outPosClient = GameObject.Find("out_pos_client").transform;
        outPosPartner = GameObject.Find("out_pos_partner").transform;
        
        // The doors open at 2 s, the finished client appears at 4 s and the doors close at 6 s.
        DOVirtual.DelayedCall(2.0f, () =>
        {
            doorsAnimation.SetTrigger("Opening");
            DOVirtual.DelayedCall(2.0f, () =>
            {
                randomCharacter.InstantiateFinishedClientOutSalon2();
        
                DOVirtual.DelayedCall(2.0f, () =>
                {
                    doorsAnimation.SetTrigger("Closing");
                });
            });
        });
    }

    void OnEnable()
    {
        // comeUpToPos drives partner generation and partnerComeIn drives the answer and exit; both
        // are removed in OnDisable.
        AHaracterController.comeUpToPos += GeneratePerson;
        AHaracterController.partnerComeIn += AfterPartnerComeIn;
    }
 
    void OnDisable()
    {
        AHaracterController.comeUpToPos -= GeneratePerson;
        AHaracterController.partnerComeIn -= AfterPartnerComeIn;
    }

    public void FinishLevel()
    {
        // Same next-scene rule as the other street scene: countClient equal to
        // countClientToCompare and not 3 or 8 leads to PurchaseScene when Admob is enabled,
        // otherwise OutSalon.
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
    }
    
    void DelayedFinishLevel()
    {
        // Fires 5 s after both characters start walking out.
        DOVirtual.DelayedCall(5.0f, () =>
        {
            MainGameController.Instance.firstPlay = true;
            // The client object is destroyed at once and replaced by a new empty GameObject, so
            // randomCharacter.client does not refer to a destroyed object afterwards.
            DestroyImmediate(randomCharacter.client.gameObject);
            randomCharacter.client = new GameObject();
            
            FinishLevel();
        });
    }

    void GeneratePerson()
    {
        // Unsubscribes itself first, so the partner is generated only once even if comeUpToPos is
        // raised again.
        AHaracterController.comeUpToPos -= GeneratePerson;
        List<GameObject> listPersonsForTest = randomCharacter.GetListPersons();

        // A person whose sex is neither male nor female goes into neither list.
        foreach (var person in listPersonsForTest)
        {
            if (person.gameObject.GetComponent<AHaracterController>().sex == Sex.male)
            {
                listPersonsMale.Add(person);
            }

            if (person.gameObject.GetComponent<AHaracterController>().sex == Sex.female)
            {
                listPersonsFemale.Add(person);
            }
        }
     
        // The partner is always of the opposite sex to the client, and the list for that sex needs
        // at least one entry or the index lookup fails.
        if (randomCharacter.client.gameObject.GetComponent<AHaracterController>().sex == Sex.male)
        {
            sexOfPartner = Sex.female;
            var index = UnityEngine.Random.Range(0, listPersonsFemale.Count);
            currentPartner = listPersonsFemale[index];

            currentPartner.gameObject.GetComponent<AFemalePerson>().GoToPosPartner(start_pos_part, KindOfGreeting.KNIKSON);
            kindOfGreeting = KindOfGreeting.KNIKSON;
        }
        else if (randomCharacter.client.gameObject.GetComponent<AHaracterController>().sex == Sex.female)
        {
            sexOfPartner = Sex.male;
            var index = UnityEngine.Random.Range(0, listPersonsMale.Count);
            currentPartner = listPersonsMale[index];
            
            // Range(0, 3) yields 0, 1 or 2, picking IN_FAINT, KNIKSON or CONGRATULATION with equal
            // odds; a male client's partner always uses KNIKSON.
            int indexGreeting = UnityEngine.Random.Range(0, 3);
            if (indexGreeting == 0)
            {
                currentPartner.gameObject.GetComponent<AMalePerson>().GoToPosPartner(start_pos_part, KindOfGreeting.IN_FAINT);
                kindOfGreeting = KindOfGreeting.IN_FAINT;
            }
            else if (indexGreeting == 1)
            {
                currentPartner.gameObject.GetComponent<AMalePerson>().GoToPosPartner(start_pos_part, KindOfGreeting.KNIKSON);
                kindOfGreeting = KindOfGreeting.KNIKSON;
            }
            else if (indexGreeting == 2)
            {
                currentPartner.gameObject.GetComponent<AMalePerson>().GoToPosPartner(start_pos_part, KindOfGreeting.CONGRATULATION);
                kindOfGreeting = KindOfGreeting.CONGRATULATION;
            }
        }
    }
    
    void AfterPartnerComeIn()
    {
     // Both branches run the same timeline and differ only in which person component each side
     // uses. The client answers 2 s after the partner arrives; 3 s later both walk out, the crowd
     // cheers and the finish countdown starts.
     if (randomCharacter.client.gameObject.GetComponent<AHaracterController>().sex == Sex.male)
     {
         DOVirtual.DelayedCall(2.0f, () =>
         {
             randomCharacter.client.gameObject.GetComponent<AMalePerson>().ChoiseAnswer(kindOfGreeting);
             
             DOVirtual.DelayedCall(3.0f, () =>
             {
                 currentPartner.gameObject.GetComponent<AFemalePerson>().MoveGetOutAfterAnswer(kindOfGreeting,
                     outPosPartner,false);
                 // The last argument is true for the client and false for the partner; the
                 // greeting and target marker differ per side.
                 randomCharacter.client.gameObject.GetComponent<AMalePerson>().MoveGetOutAfterAnswer(kindOfGreeting, 
                     outPosClient, true);
                 
                 JoyAllPersons();
                 DelayedFinishLevel();
             });
         });
     }
     else if (randomCharacter.client.gameObject.GetComponent<AHaracterController>().sex == Sex.female)
     {
         DOVirtual.DelayedCall(2.0f, () =>
         {
             randomCharacter.client.gameObject.GetComponent<AFemalePerson>().ChoiseAnswer(kindOfGreeting);
           
             DOVirtual.DelayedCall(3.0f, () =>
             {
                 currentPartner.gameObject.GetComponent<AMalePerson>().MoveGetOutAfterAnswer(kindOfGreeting,
                     outPosPartner,false);
                 randomCharacter.client.gameObject.GetComponent<AFemalePerson>().MoveGetOutAfterAnswer(kindOfGreeting, 
                     outPosClient, true);
                 
                 JoyAllPersons();
                 DelayedFinishLevel();
             });
         });
     }
    }

    void JoyAllPersons()
    {
        // Replaces the looping crowd clip from Start with the audience clip.
        AudioPlayer.Instance.Stop("tolpa vozle dvery");
        
        AudioPlayer.Instance.Play("audience");
        for (int i = 0; i < listOfAllPersons.Count; i++)
        {
            // The partner is skipped by name, so any bystander with the same name is skipped too.
            // ResetTriggers clears pending triggers before Hand (even index) or Happy (odd index)
            // is set.
            if (currentPartner.name.Equals((listOfAllPersons[i].name)) == false)
            {
                if (i % 2 == 0)
                {
                    listOfAllPersons[i].GetComponent<AHaracterController>().ResetTriggers();
                    listOfAllPersons[i].GetComponent<Animator>().SetTrigger("Hand");
                }
                else
                {
                    listOfAllPersons[i].GetComponent<AHaracterController>().ResetTriggers();
                    listOfAllPersons[i].GetComponent<Animator>().SetTrigger("Happy");
                }
            }
        }
        
        // Eight timed calls replay the per-pair gestures between 0 and 3.2 s. Pairs 4-5 and 6-7
        // fire first, then 2-3 and 0-1, and the order repeats once.
        Invoke("SetAnimStates3", 0.0f);
        Invoke("SetAnimStates4", 0.5f);
        Invoke("SetAnimStates2", 1.5f);
        Invoke("SetAnimStates1", 2.0f);
        Invoke("SetAnimStates3", 2.3f);
        Invoke("SetAnimStates4", 2.7f);
        Invoke("SetAnimStates2", 3.0f);
        Invoke("SetAnimStates1", 3.2f);
    }

    /// <summary>
    /// Each of SetAnimStates1 to 4 addresses one fixed pair of indices and skips the partner as
    /// JoyAllPersons does.
    /// </summary>
    void SetAnimStates1()
    {
        if (currentPartner.name.Equals((listOfAllPersons[0].name)) == false)
        {
            listOfAllPersons[0].GetComponent<Animator>().SetTrigger("Hand");
        }
                
        if (currentPartner.name.Equals((listOfAllPersons[1].name)) == false)
        {
            listOfAllPersons[1].GetComponent<Animator>().SetTrigger("Happy");
        }

    }
    
    void SetAnimStates2()
    {
        if (currentPartner.name.Equals((listOfAllPersons[2].name)) == false)
        {
            listOfAllPersons[2].GetComponent<Animator>().SetTrigger("Happy");
        }
                
        if (currentPartner.name.Equals((listOfAllPersons[3].name)) == false)
        {
            listOfAllPersons[3].GetComponent<Animator>().SetTrigger("Hand");
        }
    }
    
    void SetAnimStates3()
    {
        if (currentPartner.name.Equals((listOfAllPersons[4].name)) == false)
        {
            listOfAllPersons[4].GetComponent<Animator>().SetTrigger("Happy");
        }
                
        if (currentPartner.name.Equals((listOfAllPersons[5].name)) == false)
        {
            listOfAllPersons[5].GetComponent<Animator>().SetTrigger("Hand");
        }
    }

    void SetAnimStates4()
    {
        if (currentPartner.name.Equals((listOfAllPersons[6].name)) == false)
        {
            listOfAllPersons[6].GetComponent<Animator>().SetTrigger("Happy");
        }
                
        if (currentPartner.name.Equals((listOfAllPersons[7].name)) == false)
        {
            listOfAllPersons[7].GetComponent<Animator>().SetTrigger("Hand");
        }
    }

    /// <summary>
    /// SetAnimStates5 to 8 set idle variants on the same fixed pairs without a partner check; they
    /// run from Awake, before any partner is chosen.
    /// </summary>
    void SetAnimStates5()
    {
        listOfAllPersons[0].GetComponent<Animator>().SetTrigger("Idle3");
        listOfAllPersons[1].GetComponent<Animator>().SetTrigger("Idle1");
    }

    void SetAnimStates6()
    {
        listOfAllPersons[2].GetComponent<Animator>().SetTrigger("Idle2");
        listOfAllPersons[3].GetComponent<Animator>().SetTrigger("Idle1");
    }

    void SetAnimStates7()
    {
        listOfAllPersons[4].GetComponent<Animator>().SetTrigger("Idle3");
        listOfAllPersons[5].GetComponent<Animator>().SetTrigger("Idle1");
    }

    void SetAnimStates8()
    {
        listOfAllPersons[6].GetComponent<Animator>().SetTrigger("Idle2");
        listOfAllPersons[7].GetComponent<Animator>().SetTrigger("Idle3");
    }
}
