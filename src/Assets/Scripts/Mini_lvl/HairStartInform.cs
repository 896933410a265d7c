/*
 * Records a hair sprite's starting rotation and scale, and on request stores its position together
 * with one corner of its world-space bounds, so callers can measure how far the hair reaches.
 */
using UnityEngine;

public class HairStartInform : MonoBehaviour
{
    public Quaternion startRotation { get; private set; }
    public Vector2 scaleBefore { get; set; }
    private SpriteRenderer sprite;

    public Vector3 pointPosition { get; set; }
    public Vector3 hairPosition { get; set; }
    void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        scaleBefore = transform.localScale;
        startRotation = transform.rotation;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private Vector3 CalculateEndOfTheHair()
    {
        Vector3 point = new Vector3();

        // The corner is chosen by the quadrant of the z angle: z = 300 gives the upper-right
        // corner, 200 the lower-right, 135 the lower-left and 45 the upper-left. Start must have
        // cached the sprite first.
        if (transform.eulerAngles.z <= 360 && transform.eulerAngles.z > 270)
        {
            //Escape Point
            point = sprite.bounds.center + sprite.bounds.extents;
        }
        else if(transform.eulerAngles.z <= 270 && transform.eulerAngles.z > 180)
        {
            point = new Vector3(sprite.bounds.center.x + sprite.bounds.extents.x, sprite.bounds.center.y - sprite.bounds.extents.y);
        }
        else if (transform.eulerAngles.z <= 180 && transform.eulerAngles.z >90)
        {
            point = sprite.bounds.center - sprite.bounds.extents;
        }
        else if (transform.eulerAngles.z <= 90 && transform.eulerAngles.z >= 0)
        {
            point = new Vector3(sprite.bounds.center.x - sprite.bounds.extents.x, sprite.bounds.center.y + sprite.bounds.extents.y);
        }



        return point;
    }

    public void GetPositons()
    {
        pointPosition = CalculateEndOfTheHair();
        hairPosition = transform.position;
    }

    /// <summary>
    /// Uses the values stored by the last GetPositons call, so that must run first; before it both
    /// are zero vectors and the distance is 0.
    /// </summary>
    public float GetMaxDistance()
    {       
        return Vector3.Distance(hairPosition, pointPosition);
    }

    public Vector3 GetStartPoint()
    {
        return hairPosition;
    }
}
