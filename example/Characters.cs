/*
 * Runs once per Personage in Register: it registers a lazily built client prefab and two hairstyle
 * prefabs. Create builds the client's tree and finds the controller class by reflection from the
 * enum name. It wires private fields by name through Set. Accessory children come from
 * Assets.Accessories, so Assets.Register must run first, as Host.Boot does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The clients, built one way for all: body with Animator, collider and SpritesReorder; a flower; a head
// named and tagged Golova holding its CenterHead point; the ties, bows and glasses the client can wear, under
// drop areas on layer 10. Registered as Clients/<Personage>, their hairstyles as Hairs/<name>.
public static class Characters
{
    /// <summary>
    /// Every enum value in declaration order; Register makes one client per entry.
    /// </summary>
    public static readonly Personage[] All = (Personage[])Enum.GetValues(typeof(Personage));

    /// <summary>
    /// Index is the accessory kind 0..2, matching the heights and parents arrays in Create and the
    /// kind argument of Assets.Accessories.
    /// </summary>
    public static readonly string[] AccessoryKinds = { "Busi", "Bant", "Glasses" };

    /// <summary>
    /// The enum value's name must equal a class name in the assembly that holds
    /// AHaracterController.
    /// </summary>
    static Type ClassOf(Personage personage) { return typeof(AHaracterController).Assembly.GetType(personage.ToString()); }

    public static bool IsFemale(Personage personage) { return typeof(AFemalePerson).IsAssignableFrom(ClassOf(personage)); }

    public static void Register()
    {
        foreach (Personage personage in All)
        {
            Resources.Register("Clients/" + personage, World.Asset(() => Create(personage.ToString(), personage)));
            // RacoonBoy's hairstyles go under the "RaccoonBoy" spelling; every other personage
            // uses its own name.
            string hairs = personage == Personage.RacoonBoy ? "RaccoonBoy" : personage.ToString();
            for (int style = 1; style <= 2; style++)
            {
                // A fresh copy per pass, so each lambda keeps its own value: style 1 gives 4
                // curls, style 2 gives 8.
                int curls = style;
                Resources.Register("Hairs/" + hairs + "/Hairstyle " + style, World.Asset(() => Hairstyle("Hairstyle " + curls, curls * 4)));
            }
        }
    }

    // A person of the kind, made in the scene (or as an asset inside World.Asset).
    public static GameObject Create(string name, Personage personage)
    {
        bool female = IsFemale(personage);
        GameObject body = Build.Object(name, null, 0f, 0f, typeof(Animator), typeof(BoxCollider2D), typeof(SpritesReorder));
        // A 2 by 4 box lifted by 2 spans from the feet at y 0 to y 4, where the head sits.
        body.GetComponent<BoxCollider2D>().size = new Vector2(2f, 4f);
        body.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 2f);
        SpritesReorder reorder = body.GetComponent<SpritesReorder>();
        reorder.ToReorder.Add(Build.Sprite(body, personage + " body"));

        SpriteRenderer flower = Build.Sprite(Build.Object("Flower", body.transform, 0.8f, 2f), "flower");
        flower.enabled = false;
        GameObject head = Build.Object("Golova", body.transform, 0f, 4f, typeof(BoxCollider2D));
        head.tag = "Golova";
        head.GetComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        reorder.ToReorder.Add(Build.Sprite(head, personage + " head"));
        Build.Object("CenterHead", head.transform, 0.5f, 0.3f).tag = "CenterHead";

        // The cast holds only if the reflected class derives from AHaracterController.
        AHaracterController person = (AHaracterController)body.AddComponent(ClassOf(personage));
        person.sex = female ? Sex.female : Sex.male;
        person.personType = personage;
        person.Set("flower", flower).Set("head", head);
        // Kind 0 sits at 2.5, kind 1 at 5 (above the head at 4), kind 2 at 4.3.
        float[] heights = { 2.5f, 5f, 4.3f };
        string[] parents = { "BusiParent", "BantsParent", "GlassesParent" };
        for (int kind = 0; kind < 3; kind++)
        {
            GameObject area = Build.Object(parents[kind], body.transform, 0f, heights[kind], typeof(BoxCollider2D));
            area.tag = AccessoryKinds[kind];
            area.layer = 10;
            area.GetComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
            // For a girl, kind 0 reads girls/busi; each sprite becomes a hidden child named after
            // it.
            foreach (Sprite sprite in Assets.Accessories(female, kind))
            {
                GameObject worn = Build.Object(sprite.name, area.transform);
                worn.tag = AccessoryKinds[kind];
                Build.Sprite(worn, sprite.name).sprite = sprite;
                worn.SetActive(false);
            }
            person.Set(parents[kind], area);
        }
        return body;
    }

    // A hairstyle: curls tagged Hair growing up from their root (rotated to hang), every third one shaved.
    static GameObject Hairstyle(string name, int curls)
    {
        GameObject hair = Build.Object(name, null, 0f, 0f, typeof(Hair));
        for (int i = 0; i < curls; i++)
        {
            // Spreads curls evenly from -1.5 to 1.5: with 4 curls x is -1.5, -0.5, 0.5, 1.5;
            // Math.Max keeps a single curl from dividing by zero.
            GameObject curl = Build.Object("Curl" + i, hair.transform, -1.5f + 3f * i / Math.Max(1, curls - 1), 0.5f, typeof(BoxCollider2D));
            curl.tag = "Hair";
            // The left half leans one way and the right half the other: with 4 curls, curls 0 and
            // 1 get 160 degrees.
            curl.transform.eulerAngles = new Vector3(0f, 0f, i < curls / 2 ? 160f : 200f);
            curl.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 1.5f);
            // Lifting the 1.5-tall box by half its height makes it run from the root to the tip,
            // like the bottom-pivoted Curl sprite.
            curl.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.75f);
            curl.AddComponent<SpriteRenderer>().sprite = Assets.Curl;
            curl.AddComponent<HairStartInform>();
            // With 4 curls only curl 2 starts inactive; with 8, curls 2 and 5.
            curl.SetActive(i % 3 != 2);
        }
        return hair;
    }
}
