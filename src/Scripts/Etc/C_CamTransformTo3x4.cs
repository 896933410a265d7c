/*
 * On Awake, sets the main camera's orthographic size to size only when aspect times 100,
 * truncated, is 71 to 79 (for example, aspect 0.75).
 */
using UnityEngine;

public class C_CamTransformTo3x4 : MonoBehaviour
{
    int aspectRatio;

    public float size;

    void Awake()
    {
        aspectRatio = (int)(Camera.main.aspect * 100);

        if(aspectRatio > 70 && aspectRatio < 80)
        {
            Camera.main.orthographicSize = size;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
