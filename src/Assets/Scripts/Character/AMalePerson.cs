/*
 * Male character variant of AHaracterController for the greeting scenes. GoToPosPartner walks him
 * in and plays the greeting the caller chose (faint, kneel with flower, or invitation), then
 * raises the shared partnerComeIn event. ChoiseAnswer reacts only to a KNIKSON greeting, and
 * MoveGetOutAfterAnswer sends him to the exit, getting up first after a faint.
 */
using DG.Tweening;
using UnityEngine;

public class AMalePerson : AHaracterController
{
    string[] randPhrase = new string[] { "hp-40", "hp-41", "hp-42", "hp-38", "hp-37" };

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

        DOVirtual.DelayedCall(3, () => {
            animator.SetTrigger("Walk");
            // Uses the same timing as the female walk: a 3 second delay, then distance / 3 seconds
            // at linear speed.
            transform.DOMove(endPos.transform.position, Vector3.Distance(transform.position, endPos.transform.position) / 3).SetEase(Ease.Linear).OnComplete(() => {
                animator.ResetTrigger("Walk");
                if (kindGreeting == KindOfGreeting.IN_FAINT)
                {
                    animator.SetTrigger("Faint");
                }
                else if (kindGreeting == KindOfGreeting.CONGRATULATION)
                {
                    animator.SetTrigger("OnKnee");
                    ShowFlower(true);
                    // The flower shows for 2.5 seconds of the kneel, then it is hidden and a
                    // random idle replaces OnKnee.
                    DOVirtual.DelayedCall(2.5f, () => {
                        ShowFlower(false);
                        Idle();
                    });
                }
                else if (kindGreeting == KindOfGreeting.KNIKSON)
                {
                    animator.SetTrigger("Invitation");
                }
                PostPartnerComeInEvent();
            });
        });
    }

    private void Invitation()
    {
        ResetTriggers();

        animator.SetTrigger("Invitation");
    }

    private void GetUpAndMove(Transform posToMove)
    {
        ResetTriggers();

        animator.SetTrigger("GetUp");
    }

    public override void ChoiseAnswer(KindOfGreeting kindOfpartnerGreeting)
    {
        // Other greeting kinds leave him untouched here, and no triggers are reset for them.
        if (kindOfpartnerGreeting == KindOfGreeting.KNIKSON)
        {
            // Int Random.Range excludes the upper bound, so any of the five clip keys can be
            // chosen.
            int rand = UnityEngine.Random.Range(0, randPhrase.Length);
            AudioPlayer.Instance.Play(randPhrase[rand]);

            Invitation();
        }
    }

    public override void MoveGetOutAfterAnswer(KindOfGreeting kindOfpartnerGreeting, Transform getOutPos, bool isClient)
    {
        ResetTriggers();

        if (kindOfpartnerGreeting == KindOfGreeting.KNIKSON)
        {
            // Turn
            if (isClient)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 1);
            }

            animator.SetTrigger("Walk");
            transform.DOMove(getOutPos.position, 2);
        }
        else if (kindOfpartnerGreeting == KindOfGreeting.IN_FAINT)
        {
            // After a faint he gets up in place for 2 seconds, then walks without the isClient
            // turn used by the other branches.
            animator.SetTrigger("GetUp");
            DOVirtual.DelayedCall(2, () => {
                animator.ResetTrigger("GetUp");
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
    }
}
