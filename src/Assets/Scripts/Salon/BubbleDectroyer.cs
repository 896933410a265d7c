/*
 * Public method that destroys this object's GameObject when called.
 */
using UnityEngine;

public class BubbleDectroyer : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
