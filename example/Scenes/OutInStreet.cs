/*
 * Builds the street scene in code: a camera, four bare position markers, and one controller that
 * gets the doors and flash animators, a character picker, three rows of crowd shadows and the car
 * prefabs. The markers carry no components and are not referenced here; they only mark points by
 * name and place.
 */
using System.Collections.Generic;
using UnityEngine;

// The street at the salon's door: the finished client walks out past the crowd and drives off in a car.
public static class OutInStreet
{
    public static void Create()
    {
        Build.Camera();
        Build.Object("start_pos", null, 0f, 1f);
        Build.Object("end_pos", null, -1f, -5f);
        // The car's two points share y -5.4, and outPosCar lies 9 units to the left of
        // centerPosCar.
        Build.Object("centerPosCar", null, 0f, -5.4f);
        Build.Object("outPosCar", null, -9f, -5.4f);

        OutInStreetSceneController controller = Build.Object("OutInStreetSceneController").Add<OutInStreetSceneController>();
        controller.doorsAnimation = Build.Object("Doors", null, 0f, 2.5f, typeof(Animator)).GetComponent<Animator>();
        controller.flashAnimations = Build.Object("Flashes", null, 0f, 5f, typeof(Animator)).GetComponent<Animator>();
        controller.randomCharacter = Build.Object("RandomCharacterSelection").Add<RandomCharacterSelection>();
        controller.shadowLeft = Shadows("ShadowLeft", -5.5f, -2f);
        controller.shadowRight = Shadows("ShadowRight", 2.5f, -2f);
        controller.shadowCenter = Shadows("ShadowCenter", -1.5f, 4f);
        controller.carsPrefabs = new List<GameObject>();
        foreach (string car in new[] { "Car1", "Car2" })
            controller.carsPrefabs.Add(World.Asset(() => Build.Object(car, null, 0f, 0f, typeof(Animator))));
    }

    // Four shadows of the crowd side by side.
    static List<Animator> Shadows(string name, float x, float y)
    {
        List<Animator> shadows = new List<Animator>();
        // Shadows stand one unit apart; for example ShadowLeft gives ShadowLeft0 to ShadowLeft3 at
        // x -5.5, -4.5, -3.5 and -2.5, all at y -2.
        for (int i = 0; i < 4; i++)
            shadows.Add(Build.Object(name + i, null, x + i, y, typeof(Animator)).GetComponent<Animator>());
        return shadows;
    }
}
