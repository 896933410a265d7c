/*
 * Spins this sprite 5 degrees around z each physics step; 0.3 seconds after Start it fades out
 * over one second, then destroys its GameObject.
 */
using DG.Tweening;
using UnityEngine;

public class HairPartDestroyer : MonoBehaviour
{
    private SpriteRenderer sprite;
    void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
      
        Invoke("Destroy", 0.3f);
    }

    private void FixedUpdate()
    {     
        transform.rotation *= Quaternion.AngleAxis(5, Vector3.forward);
    }

    private void Destroy()
    {
        sprite.DOFade(0, 1).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
