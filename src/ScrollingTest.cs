using UnityEngine;

public class ScrollingTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += _On_SwipeStart;
    }

    void OnDisable()
    {
        EasyTouch.On_SwipeStart -= _On_SwipeStart;
    }

    public void StartDrag()
    {
        
    }

    void _On_SwipeStart(Gesture gesture)
    {
        
    }

    public void EndDrag()
    {
        
    }
}
