/*
 * Destroys this object once its particle system's duration has elapsed.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().duration);
    }
}
