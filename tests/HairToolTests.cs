/*
 * Runs each salon tool over a client's curls with scripted pointer input and checks the curls'
 * scale, rotation, sprite, colour and bubble children, plus the order of sounds. Salon returns
 * only the curls that start active, in child order, so the c[0] to c[2] indices are stable within
 * a test. At turns a fraction along a curl into script coordinates, and Triggers reads the
 * animators of a curl's children.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HairToolTests
{
    // InSalon with the client, the tutorial already seen; its visible curls.
    static Transform[] Salon(Personage client)
    {
        Play.Boot();
        MainGameController.Instance.currentClient = client;
        MainGameController.Instance.tutorialPlayed = true;
        Host.Play("scene InSalon\nwait 1");
        return Host.Find("Hairstyle 1(Clone)").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
    }

    // A point along the curl (0 its root, 1 its tip), with an offset.
    static string At(Transform curl, float part, float dx = 0f)
    {
        // A curl of local height 1 counts as 0.6 world units long. For localScale.y 1.5 and part
        // 0.5, the point lies 0.45 along curl.up from the root.
        Vector3 p = curl.position + curl.up * (0.6f * curl.localScale.y * part);
        // Invariant formatting keeps a dot as the decimal mark in the script, whatever the
        // culture.
        return FormattableString.Invariant($"{p.x + dx} {p.y}");
    }

    /// <summary>
    /// Distinct collapses the same trigger from many bubbles into one entry, so a fully washed curl
    /// gives just WashOff.
    /// </summary>
    static string[] Triggers(Transform curl) { return curl.Cast<Transform>().SelectMany(b => b.GetComponent<Animator>().triggers).Distinct().ToArray(); }

    [Fact]
    public void ScissorsShortenShaverHidesGrowBringsBackLongerAndTheMaleClientComplains()
    {
        Transform[] c = Salon(Personage.DogBoy);
        // A cut dragged across two curls at 60 percent of their length drops a HairPart and leaves
        // the first curl between 0.06 and 0.9 high.
        Host.Play($"click Cut\ndown {At(c[0], 0.6f)}\nmove {At(c[1], 0.6f)}\nup");
        Assert.NotNull(Host.Find("HairPart(Clone)"));
        Assert.InRange(c[0].localScale.y, 0.06f, 0.9f);
        // The shaver at a curl's root sets it to the 0.05 minimum and hides its sprite.
        Host.Play($"wait 3.2\ndown {At(c[1], 0.05f)}\nup\nclick Shave\ndown {At(c[1], 0f)}\nup");
        Assert.Equal(0.05f, c[1].localScale.y);
        Assert.False(c[1].GetComponent<SpriteRenderer>().enabled);
        // Holding Grow for 1 second shows the shaved curl again at 1 to 1.5. Two seconds on the
        // third curl gives 1.4 to 1.5, so growth is expected to stop near 1.5.
        Host.Play($"click Grow\ndown {At(c[1], 0f)}\nwait 1\nup\ndown {At(c[2], 0.5f)}\nwait 2\nup");
        Assert.True(c[1].GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(c[1].localScale.y, 1f, 1.5f);
        Assert.InRange(c[2].localScale.y, 1.4f, 1.5f);
        c[2].eulerAngles = Vector3.zero; // a curl standing straight up is cut where the scissors are too
        Host.Play($"click Cut\ndown {At(c[2], 0.5f)}\nup");
        Assert.InRange(c[2].localScale.y, 0.5f, 1f);
        // The sound lines are expected in this order.
        Play.InOrder("[sound] noznizi", "[sound] maleNedovolnyi", "[sound] mashinka", "[sound] balzam", "[sound] maleAmaze");
        Play.NoErrors();
    }

    [Fact]
    public void FoamAddsBubblesThatShowerTowelCombAndDryerClearTurningTheCurlsAndTheFemaleClientEnjoysIt()
    {
        Transform[] c = Salon(Personage.CatGirl);
        // Foam is dragged across all three curls, pausing on each, and each curl gains at least
        // one child bubble.
        Host.Play($"click Foam\ndown {At(c[0], 0.3f)}\nwait 0.3\nmove {At(c[1], 0.3f)}\nwait 0.3\nmove {At(c[2], 0.3f)}\nwait 0.6\nup");
        Assert.All(c, curl => Assert.NotEqual(0, curl.childCount));
        // Showering just left of the first curl's root for a second gives its bubbles WashOff and
        // turns the curl to 180 degrees.
        Host.Play($"click Wash\ndown {At(c[0], 0f, -0.4f)}\nwait 1\nup");
        Assert.Equal(new[] { "WashOff" }, Triggers(c[0]));
        // The precision of 0 rounds both values to whole degrees before they are compared.
        Assert.Equal(180f, c[0].eulerAngles.z, 0);
        Host.Play($"click Towel\ndown {At(c[1], 1.2f, 0.1f)}\nup\nclick Comb\ndown {At(c[2], 0.5f, -0.2f)}\nmove {At(c[2], 1f, 0.2f)}\nup");
        Assert.Equal(new[] { "Death" }, Triggers(c[1]));
        Assert.Equal(new[] { "Death" }, Triggers(c[2]));
        // After the towel and the comb, the curls no longer sit at 160 and 200 degrees, and the
        // comb dragged rightwards flips the third curl's sprite.
        Assert.NotEqual(160f, c[1].eulerAngles.z, 0);
        Assert.NotEqual(200f, c[2].eulerAngles.z, 0);
        Assert.True(c[2].GetComponent<SpriteRenderer>().flipX);
        Host.Play("click Dry\ndown 0.9 -3.5\nwait 1.2");
        Assert.Contains("Fen", Host.Find("CatGirl(Clone)").GetComponent<Animator>().triggers);
        // Adding 180 and taking the result mod 360 puts each curl within 30 degrees of upright. At
        // z 350 the result is 170 and passes; at z 180 it is 0 and fails.
        Assert.All(c, curl => Assert.InRange((curl.eulerAngles.z + 180f) % 360f, 150f, 210f));
        Play.InOrder("[sound] pena", "[sound] femalePleasure", "[sound] duss", "[sound] mozalka", "[sound] volosi", "[sound] fen", "[sound] femalePleasure2");
        Play.NoErrors();
    }

    [Fact]
    public void StraightenerCurlerAndPaintRestyleCurlsAndTheElixirSwapsTheHairstyle()
    {
        Transform[] c = Salon(Personage.HrinoBoy);
        Assert.Equal(-5f, Host.Find("HrinoBoy(Clone)").transform.position.y); // the rhino sits higher than the others
        Host.Play($"click Straight\ndown {At(c[0], 0.5f)}\nup\nclick Screw\ndown {At(c[1], 0.5f)}\nup");
        // The straightener and the curler each swap the sprite of the curl they touch, and the
        // third curl keeps its own.
        Assert.Equal(new[] { "straight curl", "screwed curl", "curl" }, c.Select(curl => curl.GetComponent<SpriteRenderer>().sprite.name));
        Host.Play($"click Paint\nclick red\ndown {At(c[2], 0.5f)}\nup\nclick magenta\ndown {At(c[0], 0.5f)}\nup");
        // Each stroke uses the colour picked last before it: red on the third curl, then magenta
        // on the first.
        Assert.Equal(new[] { Color.magenta, Color.white, Color.red }, c.Select(curl => curl.GetComponent<SpriteRenderer>().color));
        Host.Play($"click Elixir\ndown {At(c[1], 0.5f)}\nup");
        Assert.True(Host.Find("Explosion(Clone)").GetComponent<ParticleSystem>().isPlaying);
        Host.Wait(1.1f);
        // The stub's overloaded == treats a destroyed object as null, so this proves the old curls
        // are gone even though the C# reference is still held.
        Assert.True(c[0] == null);
        Assert.NotNull(Host.Find("Golova/Hairstyle 2(Clone)"));
        Play.InOrder("[sound] utuzok", "[sound] ployka", "[sound] pokraska volos 1", "[sound] pokraska volos", "[sound] explosion");
        Play.NoErrors();
    }
}
