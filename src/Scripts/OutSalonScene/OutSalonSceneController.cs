/*
 * Runs the salon-front scene around the character called hippi. On a first play a new client is
 * chosen and a random opening phrase plays. Otherwise the finished client is brought back in.
 * AHaracterController events then drive the rest: comeUpToTable leads to a short talk and the
 * InSalon scene; stopTalk leads to a talk and sends finishedClient out; backingOut picks which
 * street exit scene loads next.
 */
using System;
using DG.Tweening;
using FenveFen;
using UnityEngine;

public class OutSalonSceneController : MonoBehaviour
{
    public static event Callback HippiStopTalk;
    
    public Animator animatorHippi;
    public RandomCharacterSelection randomCharacter;
    /// <summary>
    /// Candidate opening phrases; RandPhrase picks one with equal odds.
    /// </summary>
    string[] startSounds = {"hp-7", "hp-8", "hp-9", 
        "hp-10", "hp-11"};
    
    
    void Awake()
    {
        // On a first play the previous client is cleared and a new one is chosen after 3 s, with a
        // phrase 1 s later; otherwise the finished client is brought back into the salon.
        if (MainGameController.Instance.firstPlay)
        {
            MainGameController.Instance.finishedClient = null;
            DOVirtual.DelayedCall(3.0f, () =>
            {
                randomCharacter.RandChoise();
                DOVirtual.DelayedCall(1.0f, () =>
                {
                    RandPhrase();
                });
            });
        }
        else
        {
            randomCharacter.InstantiateFinishedClientInSalon();
        }
    }

    void Start()
    {
        AudioPlayer.Instance.Stop();
        AudioController.ReleaseStreams();
        AudioController.PlayMusic("Loop 6 song");
        AudioController.SetMusicVolume(1.0f);
    }
    
    void OnEnable()
    {
        AHaracterController.backingOut += FinishLevel;
        AHaracterController.comeUpToTable += StartBormot;
        AHaracterController.stopTalk += TalkHippi;
    }
 
    void OnDisable()
    {
        AHaracterController.backingOut -= FinishLevel;
        AHaracterController.comeUpToTable -= StartBormot;
        AHaracterController.stopTalk -= TalkHippi;
    }
    
    void LoadInSalonScene(float delay)
    {
        PrototypeHelpers.ChangeLevel(Scenes.InSalon, delay);
    }

    float RandPhrase()
    {
        var index = UnityEngine.Random.Range(0, startSounds.Length);
        return AudioPlayer.Instance.Play(startSounds[index]);
    }

    void StartBormot()
    {
        // After a 2 s wait, hippi talks with the looping clip for 1 s, then the InSalon scene
        // loads 1 s later.
        DOVirtual.DelayedCall(2.0f, () =>
        {
            animatorHippi.SetTrigger("Talk");
            AudioPlayer.Instance.Play("bormot", 0f, true);

            DOVirtual.DelayedCall(1.0f, () =>
            {
                AudioPlayer.Instance.Stop("bormot");
                animatorHippi.SetTrigger("Idel");
                LoadInSalonScene(1.0f);
            });
        });
    }

    void TalkHippi()
    {
        // Same talk sequence as StartBormot, but it ends by sending finishedClient out of the
        // salon, so finishedClient must be set by then.
        DOVirtual.DelayedCall(2.0f, () =>
        {
            animatorHippi.SetTrigger("Talk");
            AudioPlayer.Instance.Play("bormot", 0f, true);

            DOVirtual.DelayedCall(1.0f, () =>
            {
                AudioPlayer.Instance.Stop("bormot");
                animatorHippi.SetTrigger("Idel");

                MainGameController.Instance.finishedClient.
                    GetComponent<AHaracterController>().RotateAndGoOutFromSalon();
            });
        });
    }

    void FinishLevel()
    {
        int value;
        // Redraws until the value differs from lastIndexOutScene, so the two street scenes
        // alternate: after 0, the loop keeps drawing until it gets 1.
        do
        {
             value = UnityEngine.Random.Range(0, 2);
        } while (MainGameController.Instance.lastIndexOutScene == value);

        MainGameController.Instance.lastIndexOutScene = value;

        if (value == 0)
        {
            PrototypeHelpers.ChangeLevel(Scenes.OutInStreet);
        }
        else if (value == 1)
        {
            PrototypeHelpers.ChangeLevel(Scenes.OutInStreet2);
        }


    }
}
