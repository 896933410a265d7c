/*
 * Sets this character's hair offset and resource path, caches its collider, animator and sprite
 * reorderer, and, only in the salon scene, loads hairs and applies style 0.
 */
using FenveFen;

public class CatGirl : AFemalePerson
{
    public override void Awake()
    {
        base.Awake();
        hairPosition = new UnityEngine.Vector3(0.594f, -0.148f, 0);
        pathHairs = "Hairs/CatGirl";

        coll = gameObject.GetComponent<UnityEngine.Collider2D>();
        animator = gameObject.GetComponent<UnityEngine.Animator>();
        reorder = gameObject.GetComponent<SpritesReorder>();

        if (SceneLoader.Instance.GetCurrentScene() == Scenes.InSalon)
        {
            LoadHairs();
            SetHairStyle(0);
        }
    }
}
