/*
 * Scales a purchase panel in or out; once it is fully shown it plays a clip matching the current
 * language and freezes the game by pausing audio channel 0 and all tweens and setting time scale
 * to 0. Closing or buying undoes this and reports false to panelShow listeners.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PanelBuy : MonoBehaviour 
{ 
    public AudioSource source;
  
    public List<AudioClips> audio;
    public RectTransform pannel;
    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;
  
    public void ShowPannel(bool param, bool use_tween = true)
    {
        if(use_tween)
        {
            pannel
                .DOScale(param ? 1 : 0, anim_duration)
                .SetEase(easing).OnComplete(() =>
                {
                    // The freeze runs only after the show tween completes; pausing all tweens
                    // earlier would also pause this scale tween.
                    if (param)
                    {
                        if (panelShow != null)
                            panelShow(true);

                        PlayAudio();
                        AudioPlayer.Instance.Pause(0);
                        DOTween.PauseAll();
                        Time.timeScale = 0;
                    }
                });
        }
        else
        {
            pannel.localScale = param ? Vector3.one : Vector3.zero;

        }
    }
    public delegate void Callback(bool show);
    public static event Callback panelShow;
    public void On_Close()
    {
        Time.timeScale = 1;
        if (panelShow != null)
            panelShow(false);

        AudioPlayer.Instance.UnPause(0);

        DOTween.PlayAll();
        StopPlayAudio();
        ShowPannel(false);
    }

    /// <summary>
    /// Requests the purchase and unfreezes at once, like On_Close; this method does not wait for
    /// the purchase result.
    /// </summary>
    public void On_Buy()
    {
        BillingManager.Instance.Purchase(BillingManager.Products.SKU_ADMOB);
        Time.timeScale = 1;
        if (panelShow != null)
            panelShow(false);
        AudioPlayer.Instance.UnPause(0);
        DOTween.PlayAll();
        StopPlayAudio();
        ShowPannel(false);
    }

    void PlayAudio()
    {
        // Every entry matching the language sets and plays the clip, so with duplicates the last
        // one is heard.
        foreach(var i in audio)
        {
            if (i.language == Languages.GetLanguage())
            {                  
                source.clip = i.clip;
                if(GameSettings.IsSoundsEnabled())
                    source.Play();
            }
        }
    }

    void StopPlayAudio()
    {       
        source.Stop();
    }
}
