/*
 * A tutorial step that places the finger and scales it from 1 to 0.8 and back, 0.4 seconds per
 * tap.
 */
using DG.Tweening;
using UnityEngine;

namespace OBTAVEL_Tutorials
{
    // the finger taps on a point
    public class Tap : TutorialStep
    {
        private Vector3 position;
        private int loops = 1;

        public Tap(Vector3 position)
        {
            this.position = position;
        }

        // number of taps, -1 endless
        public Tap SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public override Tween Play(Transform finger)
        {
            finger.position = position;
            finger.localScale = Vector3.one;

            Sequence tap = DOTween.Sequence();
            tap.Append(finger.DOScale(0.8f, 0.2f));
            tap.Append(finger.DOScale(1f, 0.2f));
            // With -1, DOTween loops forever and OnComplete never fires, so FingerTutorial leaves
            // this step only through NextStep or Stop.
            tap.SetLoops(loops);
            return tap;
        }
    }
}
