using UnityEngine;

public class HairStartInformHippi : MonoBehaviour
{
    public Quaternion startRotation { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        startRotation = transform.rotation;
    }

    private void Update()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime * 5);
    }
}
