using UnityEngine;

// The crowd of clients queueing at the salon.
public static class ShowQueueInSalon
{
    public static void Create()
    {
        Build.Camera();
        ShowQueueInSalonSceneController controller = Build.Object("ShowQueueInSalonSceneController").Add<ShowQueueInSalonSceneController>();
        for (int i = 0; i < 8; i++)
        {
            GameObject person = Build.Object("Person" + i, null, -4f + i, -5f, typeof(Animator));
            Build.Sprite(person, "queue person");
            controller.persAnimators.Add(person.GetComponent<Animator>());
        }
    }
}
