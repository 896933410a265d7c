/*
 * Female character that acts out the greeting scenes through DOTween tweens and animator triggers
 * inherited from AHaracterController. GoToPosPartner walks her to a partner spot and raises the
 * shared partnerComeIn event. ChoiseAnswer reacts to the partner's greeting with a voice clip and
 * an animation, and MoveGetOutAfterAnswer walks her to the exit. Her answers match the male's
 * arrival acts: a faint gets help, and a kneel with a flower gets the flower taken.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class AFemalePerson : AHaracterController
{
    /// <summary>
    /// Voice clip keys, one of which is picked at random per answer; Random.Range(0, 5) on ints
    /// yields an index from 0 to 4.
    /// </summary>
    string[] randPhrase = new string[] { "hp-34", "hp-35", "hp-36", "hp-37", "hp-38" };

    void Start()
    {

    }

    void Update()
    {

    }

    public override void GoToPosPartner(GameObject _endPos, KindOfGreeting kindGreeting)
    {
        ResetTriggers();

        endPos = _endPos;

        // Waits 3 seconds before walking. The duration is distance / 3, so speed stays at 3 units
        // per second: 6 units takes 2 seconds with linear easing.
        DOVirtual.DelayedCall(3, () => {
            animator.SetTrigger("Walk");
            transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 3).SetEase(Ease.Linear).OnComplete(() => {
                animator.ResetTrigger("Walk");
                // Only KNIKSON gets an arrival trigger here, but the event below fires for every
                // greeting kind.
                if (kindGreeting == KindOfGreeting.KNIKSON) {
                    animator.SetTrigger("Knikson");
                }
                PostPartnerComeInEvent();
            });
        });
    }

    private void Help()
    {
        ResetTriggers();

        animator.SetTrigger("Walk");
        // Steps 1 unit to the right over 1 second, then swaps Walk for Help once the step ends.
        transform.DOMoveX(transform.position.x + 1, 1).OnComplete(() => {
            animator.ResetTrigger("Walk");
            animator.SetTrigger("Help");
        });
    }

    private void Knikson()
    {
        ResetTriggers();

        animator.SetTrigger("Knikson");
    }

    private void HelpTrigger()
    {
        animator.ResetTrigger("Walk");
        animator.SetTrigger("Help");
    }

    public override void ChoiseAnswer(KindOfGreeting kindOfpartnerGreeting)
    {
        ResetTriggers();
        if (kindOfpartnerGreeting == KindOfGreeting.IN_FAINT)
        {
            AudioPlayer.Instance.Play("hp-39");
            Help();
        }
        else if (kindOfpartnerGreeting == KindOfGreeting.CONGRATULATION)
        {
            int rand = UnityEngine.Random.Range(0, randPhrase.Length);
            AudioPlayer.Instance.Play(randPhrase[rand]);

            animator.SetTrigger("TakeFlower");
            // The flower sprite appears 0.65 seconds after the TakeFlower trigger rather than at
            // once.
            DOVirtual.DelayedCall(0.65f, () => { ShowFlower(true); });
        }
        else if (kindOfpartnerGreeting == KindOfGreeting.KNIKSON)
        {
            int rand = UnityEngine.Random.Range(0, randPhrase.Length);
            AudioPlayer.Instance.Play(randPhrase[rand]);

            Knikson();
        }
    }

    public override void MoveGetOutAfterAnswer(KindOfGreeting kindOfpartnerGreeting, Transform getOutPos, bool isClient)
    {
        ResetTriggers();
        if (kindOfpartnerGreeting == KindOfGreeting.IN_FAINT)
        {
            Idle();
            // After a faint she stays idle for 2 seconds before turning and leaving. The walk
            // lasts a fixed 2 seconds whatever the distance.
            DOVirtual.DelayedCall(2, () => {
                // Turn
                if (isClient)
                {
                    // Negating scale x mirrors the sprite so it faces the other way; z is forced
                    // to 1.
                    transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 1);
                }

                animator.SetTrigger("Walk");
                transform.DOMove(getOutPos.position, 2);
            });
        }
        else if (kindOfpartnerGreeting == KindOfGreeting.CONGRATULATION)
        {
            // Turn
            if (isClient)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 1);
            }

            animator.SetTrigger("Walk");
            transform.DOMove(getOutPos.position, 2);
        }
        else if (kindOfpartnerGreeting == KindOfGreeting.KNIKSON)
        {
            // Turn
            if (isClient)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 1);
            }

            animator.SetTrigger("Walk");
            transform.DOMove(getOutPos.position, 2);
        }
    }
}
