/*
 * Sets this character's hair offset and hair resource path, caches its collider, animator and
 * sprite reorderer, and loads hairs and applies style 0 only in the salon scene.
 */
using FenveFen;

public class GirafeGirl : AFemalePerson
{
    public override void Awake()
    {
        base.Awake();
        hairPosition = new UnityEngine.Vector3(0.435f, 0.332f, 0);
        pathHairs = "Hairs/GirafeGirl";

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
