/*
 * Sets this character's hair offset and resource path, caches its collider, animator and sprite
 * reorderer, and, only when the current scene is the salon, loads hairs and applies style 0.
 */
using FenveFen;

public class PandaBoy : AMalePerson
{
    public override void Awake()
    {
        base.Awake();
        hairPosition = new UnityEngine.Vector3(0.569f, 0.295f, 0);
        pathHairs = "Hairs/PandaBoy";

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
