/*
 * Plays HippiLevel and checks Hippi's timed moves and the dryer's wind on the hair, then how long
 * spawned effect objects last. Both tests advance the stub clock with waits and read the animator
 * triggers the stub records.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HippiLevelTests
{
    [Fact]
    public void HippiTalksThenMovesEveryTenSecondsNeverTheSameTwiceAndTheDryerBlowsTheCurls()
    {
        Play.Boot("scene HippiLevel\nwait 2.1");
        Animator hippi = Host.Find("Hippi").GetComponent<Animator>();
        // After 2.1 seconds Hippi has only talked, with one of two voice lines.
        Assert.Equal(new[] { "talk" }, hippi.triggers);
        Assert.Contains(World.Output, l => l == "[sound] hp-1" || l == "[sound] hp-2");
        SpriteRenderer[] curls = Host.Find("Hair").transform.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>()).ToArray();
        Host.Wait(3);
        List<string> moves = new List<string>();
        // Eight moves are sampled ten seconds apart. Each must differ from the one before it, and
        // the first is compared with null.
        for (int i = 0; i < 8; i++)
        {
            string move = hippi.triggers.Last();
            Assert.NotEqual(moves.LastOrDefault(), move);
            moves.Add(move);
            // An Atac turns on the Wind and blows every curl to 30 to 90 degrees. Five seconds in,
            // Hippi's triggers hold talk and AfterAtac and the wind is off, and five more seconds
            // bring every curl back within 3 degrees of upright. This branch also waits 10 seconds
            // in total.
            if (move == "Atac")
            {
                Host.Wait(2);
                Assert.True(Host.Find("Wind").activeSelf);
                Assert.All(curls, c => Assert.InRange(c.transform.eulerAngles.z, 30f, 90f));
                Assert.Contains(curls, c => c.flipX);
                Host.Wait(3);
                Assert.Equal(new[] { "talk", "AfterAtac" }, hippi.triggers);
                Assert.False(Host.Find("Wind").activeSelf);
                Host.Wait(5);
                Assert.All(curls, c => Assert.True(Quaternion.Angle(c.transform.rotation, Quaternion.identity) < 3f));
            }
            else
                Host.Wait(10);
        }
        Assert.Contains("Atac", moves);
        Play.NoErrors();
    }

    [Fact]
    public void HairPartSpinsFadesAndGoesBubbleGoesOnItsEventParticlesGoAfterTheirDuration()
    {
        Play.Boot("scene HippiLevel");
        // The three prefabs are spawned directly so that each object's own timer or event decides
        // when it goes.
        GameObject part = Object.Instantiate(Assets.HairPart), bubble = Object.Instantiate(Assets.Foam), explosion = Object.Instantiate(Assets.Explosion);
        // At 0.6 seconds the part has turned and faded, the Destroy event has removed the bubble
        // at once, and the explosion is still there.
        Host.Play("wait 0.5\nevent Foam(Clone) Destroy\nwait 0.1");
        Assert.InRange(part.transform.eulerAngles.z, 100f, 200f);
        Assert.InRange(part.GetComponent<SpriteRenderer>().color.a, 0.2f, 0.9f);
        Assert.True(bubble == null && explosion != null);
        // The explosion is gone by 1.2 seconds after spawning; the part outlasts it and is gone by
        // 1.5.
        Host.Wait(0.6f);
        Assert.True(explosion == null && part != null);
        Host.Wait(0.3f);
        Assert.True(part == null);
        Play.NoErrors();
    }
}
