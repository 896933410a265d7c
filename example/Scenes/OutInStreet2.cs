using System.Collections.Generic;
using UnityEngine;

// The street at the salon's door: the finished client walks out and a partner from the crowd greets it.
public static class OutInStreet2
{
    public static void Create()
    {
        Build.Camera();
        Build.Object("start_pos", null, 0f, 1f);
        Build.Object("end_pos", null, -1f, -5f);
        Build.Object("start_pos_part", null, 1f, -5f);
        Build.Object("out_pos_client", null, -9f, -5f);
        Build.Object("out_pos_partner", null, -9f, -5.5f);

        OutInStreetSceneController2 controller = Build.Object("OutInStreetSceneController2").Add<OutInStreetSceneController2>();
        controller.doorsAnimation = Build.Object("Doors", null, 0f, 2.5f, typeof(Animator)).GetComponent<Animator>();
        controller.randomCharacter = Build.Object("RandomCharacterSelection").Add<RandomCharacterSelection>();
        controller.listOfAllPersons = new List<GameObject>();
        for (int i = 0; i < Characters.All.Length; i++)
        {
            // the crowd: the eight persons, four on each side of the door
            GameObject person = Characters.Create(Characters.All[i].ToString(), Characters.All[i]);
            person.transform.position = new Vector3(i < 4 ? -5f + 0.8f * i : -0.6f + 0.8f * i, -2f, 0f);
            controller.listOfAllPersons.Add(person);
            controller.randomCharacter.listPersons.Add(person);
        }
    }
}
