using DG.Tweening;
using UnityEngine;

namespace OBTAVEL_Tutorials
{
    // one step of a finger tutorial
    public abstract class TutorialStep
    {
        // puts the finger at the start of the step and returns its animation
        public abstract Tween Play(Transform finger);
    }
}
