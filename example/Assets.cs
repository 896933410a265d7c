using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Blank placeholder art and sounds, named as the code names them, registered where Resources.Load looks.
public static class Assets
{
    // Every placeholder sound lasts this long.
    public const float SoundLength = 2f;

    static readonly string[] sounds = {
        "bormot", "tolpa vozle dvery", "audience", "explosion", "primerka", "poyavlenie ikonok", "hippiOooohhh", "hippiXixixi",
        "pokraska volos 1", "volosi", "noznizi", "fen", "pokraska volos", "pena", "balzam", "ployka", "mashinka", "utuzok", "mozalka", "duss",
        "femaleAmaze", "femaleNedovolniy", "femalePleasure", "femalePleasure2", "maleAmaze", "maleNedovolnyi", "malePleasure2", "malePleasure1"
    };

    // Prefabs the salon's ComponentsController and InSalonSceneController hand out.
    public static GameObject HairPart, Foam, Explosion;

    public static void Register()
    {
        HairPart = World.Asset(() => new GameObject("HairPart", typeof(SpriteRenderer), typeof(HairPartDestroyer)));
        Foam = World.Asset(() => new GameObject("Foam", typeof(Animator), typeof(SpriteRenderer), typeof(BubbleDectroyer)) { tag = "Foam" });
        Explosion = World.Asset(() => new GameObject("Explosion", typeof(ParticleSystem), typeof(DestroyParticles)));
        foreach (string name in sounds.Concat(Enumerable.Range(1, 53).Select(i => "hp-" + i)))
            Resources.Register("Sounds/" + name, Sound(name));
        Resources.Register("Tutorial/Finger", Sprite("Finger"));
        foreach (string folder in accessoryFolders)
            for (int i = 1; i <= 3; i++)
                Resources.Register("Accessory/" + folder + "/" + i, Sprite(folder.Substring(folder.IndexOf('/') + 1) + " " + i));
    }

    // Where the panels load the ties, bows and glasses of each kind (Busi, Bant, Glasses) for boys and girls.
    static readonly string[] accessoryFolders = { "boys/cravats", "girls/busi", "boys/shlaps", "girls/bants", "boys/glasses", "girls/glasses" };

    public static Sprite[] Accessories(bool female, int kind)
    {
        return Resources.LoadAll<Sprite>("Accessory/" + accessoryFolders[kind * 2 + (female ? 1 : 0)]);
    }

    // A curl grows up from its root (the pivot at its bottom), one unit and a half long.
    public static readonly Sprite Curl = Sprite("curl", 0.4f, 1.5f, 0.5f, 0f);

    public static AudioClip Sound(string name) { return AudioClip.Create(name, (int)(SoundLength * 44100), 1, 44100, false); }

    // A phrase in English and in Russian, each clip named by its language.
    public static List<AudioClips> Phrases(string name)
    {
        return new[] { SystemLanguage.English, SystemLanguage.Russian }.Select(l => new AudioClips { language = l, clip = Sound(name + " " + l) }).ToList();
    }

    // A blank sprite of the given size in world units, its pivot as Unity gives it (0..1).
    public static Sprite Sprite(string name, float width = 1f, float height = 1f, float pivotX = 0.5f, float pivotY = 0.5f)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(pivotX, pivotY), 100f);
        sprite.name = name;
        return sprite;
    }
}
