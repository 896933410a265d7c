/*
 * Makes this object swing along with rotation changes of the object named Golova, and ease back to
 * its own start rotation once that head is still.
 */
using UnityEngine;

public class HairsMover : MonoBehaviour
{
    private Quaternion startRotation, startHeadRotation , lastHeadRotation;
    public GameObject head;

    public float angle, lastAngle;

    float timer;
    int direction;
    // Start is called before the first frame update
    void Start()
    {
        startRotation = gameObject.transform.rotation;
        head = GameObject.Find("Golova");
        lastHeadRotation = startHeadRotation = head.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Every half second the head rotation is sampled; when the current rotation still equals
        // that sample, the head counts as at rest and becomes the new reference, so only recent
        // movement causes a swing.
        if(timer>0.5f)
        {
            timer = 0f;
            lastHeadRotation = head.transform.rotation;
        }

        if( lastHeadRotation == head.transform.rotation)
        {
            startHeadRotation = head.transform.rotation;
        }

        if(Quaternion.Angle(head.transform.rotation, startHeadRotation) > 0.5f)
        {
          

            angle = Quaternion.Angle(head.transform.rotation,startHeadRotation);
            // The swing sign depends only on the head's z Euler angle, which Unity reports in 0 to
            // 360, so 180 gives +1 and 90 gives -1.
            if(head.transform.rotation.eulerAngles.z > 175)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }
            
            Quaternion deltaRot = Quaternion.AngleAxis(angle * direction, Vector3.forward);
            transform.rotation = Quaternion.Lerp(transform.rotation, deltaRot, 0.1f);     
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, 0.1f);
        }


       


    }
}
