/*
 * Sets this character's hair offset and resource path, caches its collider, animator and sprite
 * reorderer, and loads hairs with style 0 applied only in the salon scene.
 */
using FenveFen;
using UnityEngine;

public class RacoonBoy : AMalePerson
{
    public override void Awake()
    {
        base.Awake();
        hairPosition = new Vector3(0.423f, -0.134f, 0);
        pathHairs = "Hairs/RaccoonBoy";

        coll = gameObject.GetComponent<Collider2D>();
        animator = gameObject.GetComponent<Animator>();
        reorder = gameObject.GetComponent<SpritesReorder>();


        if (SceneLoader.Instance.GetCurrentScene() == Scenes.InSalon)
        {
            LoadHairs();
            SetHairStyle(0);
        }

    }

    /// <summary>
    /// Public pass-through to the inherited ShowFlower.
    /// </summary>
    public void ShowFlowerFromAnimation(bool show)
    {
        ShowFlower(show);
    }
}
