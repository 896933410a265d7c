/*
 * Slides a panel in and out through Animator triggers and hides it again on its own after about
 * five seconds. ShowPanel and ShowPanelWithoutEvent share the isShowed flag, so a repeated call
 * with the same value changes nothing; only ShowPanel raises panelShowed. A scroll start shows or
 * hides it, taking an accessory or a button event restarts the countdown, and a hide-all event
 * closes it without raising panelShowed. Handlers attach in OnEnable and detach in OnDisable.
 */
using UnityEngine;

public class APanelController : MonoBehaviour
{
    /// <summary>
    /// Raised by ShowPanel with the requested value on every call, even when the panel is already
    /// in that state.
    /// </summary>
    public static event CallbackBool panelShowed;

    public Animator animation;

    private float startY;
    private bool isShowed;

    private bool startTimer;
    private float timer;

    private string showHide = "poyavlenie ikonok";

    void Start()
    {
        isShowed = false;
        animation = gameObject.GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (startTimer)
        {
            // Running in FixedUpdate, this adds the fixed step, so timer counts seconds since the
            // last show or reset.
            timer += Time.deltaTime;

            if (timer > 5)
            {
                Debug.Log("Timer end");
                ShowPanel(false);
                ResetTimer();
            }
        }
    }

    protected void ResetTimer()
    {
        timer = 0;
    }

    virtual public void OnEnable()
    {
        ScrollingController.startScroll += ShowPanel;
        AccessoryController.takeAccessory += ResetTimer;
        InstrumentButtonsController.hideAllPanels += HidePanelWithoutEvent;
        InstrumentButtonsController.resetTimerHidePanel += ResetTimer;
    }

    virtual public void OnDisable()
    {
        ScrollingController.startScroll -= ShowPanel;
        AccessoryController.takeAccessory -= ResetTimer;
        InstrumentButtonsController.hideAllPanels -= HidePanelWithoutEvent;
        InstrumentButtonsController.resetTimerHidePanel -= ResetTimer;
    }

    public void ShowPanel(bool show)
    {
        if (panelShowed != null)
        {
            panelShowed(show);
        }
        if (show && !isShowed)
        {
            startTimer = true;
            ResetTimer();
            isShowed = true;

            // Clearing the opposite trigger keeps a still-pending Hide from firing after Show when
            // the two are set in quick succession.
            animation.ResetTrigger("Hide");
            animation.SetTrigger("Show");

            // The sound held in showHide serves both showing and hiding, and it is not restarted
            // while it is still playing.
            if (!AudioPlayer.Instance.IsSoundPlaying(showHide))
            {
                AudioPlayer.Instance.Play(showHide);
            }
        }
        if (!show && isShowed)
        {
            if (!AudioPlayer.Instance.IsSoundPlaying(showHide))
            {
                AudioPlayer.Instance.Play(showHide);
            }

            startTimer = false;
            isShowed = false;

            animation.ResetTrigger("Show");
            animation.SetTrigger("Hide");
        }
    }

    public void ShowPanelWithoutEvent(bool show)
    {
        if (show && !isShowed)
        {
            startTimer = true;
            ResetTimer();
            isShowed = true;

            animation.ResetTrigger("Hide");
            animation.SetTrigger("Show");

            if (!AudioPlayer.Instance.IsSoundPlaying(showHide))
            {
                AudioPlayer.Instance.Play(showHide);
            }
        }
        if (!show && isShowed)
        {
            if (!AudioPlayer.Instance.IsSoundPlaying(showHide))
            {
                AudioPlayer.Instance.Play(showHide);
            }

            startTimer = false;
            isShowed = false;

            animation.ResetTrigger("Show");
            animation.SetTrigger("Hide");
        }
    }

    private void HidePanelWithoutEvent()
    {
        ShowPanelWithoutEvent(false);
    }

    virtual public void Deactivate()
    {

    }
}
