/*
 * A tutorial step that puts the finger at a transform's position at normal scale, then moves it 2
 * units in one direction over 0.4 seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace OBTAVEL_Tutorials
{
    // the finger slides from a point in a direction
    public class Swipe : TutorialStep
    {
        private const float distance = 2f;
        private const float duration = 0.4f;

        private Transform from;
        private Directions direction;

        public Swipe(Transform from, Directions direction)
        {
            this.from = from;
            this.direction = direction;
        }

        public override Tween Play(Transform finger)
        {
            // The position is read when Play is called, so it follows the transform if it has
            // moved since construction.
            finger.position = from.position;
            finger.localScale = Vector3.one;

            // For example, from at (1, 0, 0) with Up ends at (1, 2, 0).
            return finger.DOMove(from.position + GetVector() * distance, duration);
        }

        private Vector3 GetVector()
        {
            switch (direction)
            {
                case Directions.Left:
                    return Vector3.left;
                case Directions.Right:
                    return Vector3.right;
                case Directions.Up:
                    return Vector3.up;
                default:
                    // Down and any other value move the finger down.
                    return Vector3.down;
            }
        }
    }
}
