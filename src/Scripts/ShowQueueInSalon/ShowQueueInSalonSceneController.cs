/*
 * Shows the waiting queue. It starts the music and crowd loop, clears finishedClient, plays the
 * hp-4 clip and loads AuntCat 2 s after the length that Play returns.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using UnityEngine;

public class ShowQueueInSalonSceneController : MonoBehaviour
{
    public List<Animator> persAnimators;
    
    void Start()
    {
        AudioPlayer.Instance.Stop();
        AudioController.ReleaseStreams();
        AudioController.PlayMusic("Loop 6 song");
        
        AudioPlayer.Instance.Play("tolpa vozle dvery", 0f, true);

        MainGameController.Instance.finishedClient = null;
        var length = AudioPlayer.Instance.Play("hp-4");

        PrototypeHelpers.ChangeLevel(Scenes.AuntCat, length + 2f);

        // Periods of 3, 4.5, 5.1 and 6.7 s make the four pairs retrigger out of step until the
        // scene changes; persAnimators needs at least eight entries.
        InvokeRepeating("SetAnimStates1", 0.0f, 3.0f);
        InvokeRepeating("SetAnimStates2", 0.0f, 4.5f);
        InvokeRepeating("SetAnimStates3", 0.0f, 5.1f);
        InvokeRepeating("SetAnimStates4", 0.0f, 6.7f);
    }

    void Update()
    {
    }

    void SetAnimStates1()
    {
        persAnimators[0].SetTrigger("Hand");
        persAnimators[1].SetTrigger("Idle1");
    }
    
    void SetAnimStates2()
    {
        persAnimators[2].SetTrigger("Idle2");
        persAnimators[3].SetTrigger("Hand");
    }

    void SetAnimStates3()
    {
        persAnimators[4].SetTrigger("Idle3");
        persAnimators[5].SetTrigger("Idle1");
    }

    void SetAnimStates4()
    {
        persAnimators[6].SetTrigger("Hand");
        persAnimators[7].SetTrigger("Idle3");
    }
}
