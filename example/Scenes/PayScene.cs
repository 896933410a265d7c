/*
 * Builds the paying scene in code: price and paid text meshes given to the controller, a plate
 * that takes drops, five draggable coins whose values are set on their MoneyController, and two
 * tappable objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Paying: coins dragged onto the plate, or a tapped object then the plate.
public static class PayScene
{
    public static void Create()
    {
        Build.Camera();
        Build.Object("EventSystem").Add<EventSystem>();
        PaySceneController controller = Build.Object("PaySceneController").Add<PaySceneController>();
        controller.prise = Build.Object("Prise", null, -3f, 6f).Add<TextMesh>();
        controller.payed = Build.Object("Payed", null, 3f, 6f).Add<TextMesh>();
        Build.Object("Plate", null, 0f, 0f, typeof(DropObjResiver), typeof(PlateDropController));
        int[] values = { 1, 2, 5, 10, 20 };
        for (int i = 0; i < values.Length; i++)
        {
            // Coins are spaced 2 apart at x = 2i - 4, so the 1 to 20 coins sit at -4, -2, 0, 2 and
            // 4 along y -6.
            GameObject coin = Build.Object("Coin" + values[i], null, 2f * i - 4f, -6f, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(DragableObj));
            coin.Add<MoneyController>().value = values[i];
        }
        Build.Object("Candy", null, -5f, 3f, typeof(TapableObj));
        Build.Object("Toy", null, 5f, 3f, typeof(TapableObj));
    }
}
