// Stand-in for Hedgehog Team's EasyTouch: raises swipe events from the pointer's movement while it is held.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public EasyTouch.SwipeDirection swipe;
    public Vector2 swipeVector;
}

public static class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }

    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);

    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;

    static Vector2 start, last;
    static bool swiping;

    // Called by the player loop each frame, before the scripts' Update.
    internal static void Process()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            start = last = position;
            swiping = false;
        }
        if (!Input.GetMouseButton(0) || position == last)
        {
            swiping = swiping && Input.GetMouseButton(0);
            return;
        }
        last = position;
        Gesture gesture = new Gesture { position = position, swipeVector = position - start, swipe = Direction(position - start) };
        if (!swiping)
        {
            swiping = true;
            if (On_SwipeStart != null) { On_SwipeStart(gesture); }
        }
        if (On_Swipe != null) { On_Swipe(gesture); }
    }

    static SwipeDirection Direction(Vector2 vector)
    {
        float angle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
        SwipeDirection[] ways = { SwipeDirection.Right, SwipeDirection.UpRight, SwipeDirection.Up, SwipeDirection.UpLeft, SwipeDirection.Left, SwipeDirection.DownLeft, SwipeDirection.Down, SwipeDirection.DownRight };
        return ways[(Mathf.RoundToInt(angle / 45f) + 8) % 8];
    }
}
