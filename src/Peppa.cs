/*
 * Caches the animator and sprite reorderer in Awake and, once Start runs, calls the inherited
 * Reorder with -10.
 */
using UnityEngine;

public class Peppa : AHaracterController
{
    public override void Awake()
    {
        base.Awake();
        animator = gameObject.GetComponent<Animator>();
        reorder = gameObject.GetComponent<SpritesReorder>();
    }

    private void Start()
    {
        Reorder(-10);
    }
}
