using UnityEngine;

// In front of the salon's table: a client walks in from the door, or a finished client walks out.
public static class OutSalon
{
    public static void Create()
    {
        Build.Camera();
        Build.Object("start_pos", null, 1f, -4f);
        Build.Object("end_pos", null, 4.75f, -3.41f);
        GameObject hippi = Build.Object("Hippi", null, -2.5f, -4f, typeof(Animator));
        Build.Sprite(hippi, "hippi");

        RandomCharacterSelection selection = Build.Object("RandomCharacterSelection").Add<RandomCharacterSelection>();
        foreach (Personage personage in Characters.All)
            selection.listPersons.Add(Resources.Load<GameObject>("Clients/" + personage));

        OutSalonSceneController controller = Build.Object("OutSalonSceneController").Add<OutSalonSceneController>();
        controller.animatorHippi = hippi.GetComponent<Animator>();
        controller.randomCharacter = selection;
    }
}
