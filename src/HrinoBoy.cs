/*
 * Gives this character its own hair offset and resource path, caches its collider, animator and
 * sprite reorderer, and, in the salon scene only, loads hairs and applies style 0.
 */
using FenveFen;

public class HrinoBoy : AMalePerson
{
    public override void Awake()
    {
        base.Awake();
        hairPosition = new UnityEngine.Vector3(0.573f, 0.155f, 0);
        pathHairs = "Hairs/HrinoBoy";

        coll = gameObject.GetComponent<UnityEngine.Collider2D>();
        animator = gameObject.GetComponent<UnityEngine.Animator>();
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
