/*
 * Builds the queue scene in code: eight animated persons in a row whose animators go to the
 * controller, then Peppa beside them with one sprite kept on reorder layer 2.
 */
using UnityEngine;

// The crowd of clients queueing at the salon.
public static class ShowQueueInSalon
{
    public static void Create()
    {
        Build.Camera().Add<C_CamTransformTo3x4>().size = 7.5f;
        ShowQueueInSalonSceneController controller = Build.Object("ShowQueueInSalonSceneController").Add<ShowQueueInSalonSceneController>();
        for (int i = 0; i < 8; i++)
        {
            // Persons stand one unit apart from x -4 to 3; Peppa at x 4 continues the row.
            GameObject person = Build.Object("Person" + i, null, -4f + i, -5f, typeof(Animator));
            Build.Sprite(person, "queue person");
            controller.persAnimators.Add(person.GetComponent<Animator>());
        }
        GameObject peppa = Build.Object("Peppa", null, 4f, -5f, typeof(Animator), typeof(SpritesReorder));
        SpritesReorder reorder = peppa.GetComponent<SpritesReorder>();
        reorder.ToReorder.Add(Build.Sprite(peppa, "peppa"));
        reorder.LayerIndex = 2;
        peppa.Add<Peppa>();
    }
}
