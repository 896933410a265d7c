/*
 * Plays a sequence of TutorialStep tweens on the finger shared through FingerManager. Every tween
 * is tagged with this tutorial as its DOTween id, so DOTween.Kill(this) stops only this tutorial's
 * tweens. FingerManager.owner records which tutorial holds the finger, so showing one tutorial
 * stops another's tweens. FingerManager.Init must run before Show, because Show uses the finger it
 * creates.
 */
using DG.Tweening;

namespace OBTAVEL_Tutorials
{
    // shows the player step by step where to tap or swipe
    public class FingerTutorial
    {
        private TutorialStep[] steps;
        private int step;
        /// <summary>
        /// With the default 1, the sequence plays once and then stops.
        /// </summary>
        private int loops = 1;
        private int loopsDone;
        private bool isPlaying;

        public bool IsPlaying
        {
            get { return isPlaying; }
        }

        public FingerTutorial(params TutorialStep[] steps)
        {
            this.steps = steps;
        }

        // how many times the whole sequence is played, -1 endless
        public FingerTutorial SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public void Play()
        {
            isPlaying = true;
            step = 0;
            loopsDone = 0;
            Show();
        }

        // go to the next step, staying on the last one
        public void NextStep()
        {
            if (step < steps.Length - 1)
                step++;

            if (isPlaying)
            {
                // Killing the running tween before starting the next one keeps its OnComplete from
                // firing and advancing the step a second time.
                DOTween.Kill(this);
                PlayStep();
            }
        }

        public void Show()
        {
            // The previous owner's tweens are stopped, but its isPlaying stays true.
            if (FingerManager.owner != null && FingerManager.owner != this)
                DOTween.Kill(FingerManager.owner);
            FingerManager.owner = this;

            FingerManager.finger.gameObject.SetActive(true);

            if (isPlaying)
            {
                DOTween.Kill(this);
                PlayStep();
            }
        }

        public void Hide()
        {
            DOTween.Kill(this);
            // A tutorial that has lost the finger to another owner leaves it visible when hidden.
            if (FingerManager.owner == this)
                FingerManager.finger.gameObject.SetActive(false);
        }

        public void Stop()
        {
            isPlaying = false;
            Hide();
        }

        private void PlayStep()
        {
            // There must be at least one step, or indexing steps fails.
            steps[step].Play(FingerManager.finger).SetId(this).OnComplete(OnStepComplete);
        }

        private void OnStepComplete()
        {
            if (step < steps.Length - 1)
            {
                step++;
                PlayStep();
            }
            else if (loops == -1 || ++loopsDone < loops)
            {
                step = 0;
                PlayStep();
            }
            else
            {
                Stop();
            }
        }
    }
}
