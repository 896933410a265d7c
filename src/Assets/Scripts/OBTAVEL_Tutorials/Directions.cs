/*
 * The four directions in which a Swipe step moves the finger.
 */
namespace OBTAVEL_Tutorials
{
    public enum Directions
    {
        Left,
        Right,
        Up,
        Down
    }
}
