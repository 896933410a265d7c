using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game through the host with a fresh save folder, plays a script and reads what it printed.
public static class Play
{
    public static string Folder { get; private set; }

    public static void Boot(string script = "")
    {
        // A new folder per boot keeps saved settings from one test out of the next.
        Folder = Path.Combine(Path.GetTempPath(), "salon-tests", Guid.NewGuid().ToString("N"));
        // Seeding before boot makes random picks repeatable; tests reseed later to force a
        // different outcome.
        UnityEngine.Random.InitState(1);
        Host.Boot(Folder);
        Host.Play(script);
    }

    public static string Output { get { return string.Join("\n", World.Output); } }

    // The printed lines from the first one containing `from` on.
    public static string After(string from)
    {
        int at = World.Output.FindIndex(l => l.Contains(from));
        Assert.True(at >= 0, "never printed: " + from + "\n" + Output);
        return string.Join("\n", World.Output.Skip(at));
    }

    // Each text printed, in this order.
    public static void InOrder(params string[] texts)
    {
        int at = 0;
        foreach (string text in texts)
        {
            // The search starts after the last match, so a text listed twice must be printed
            // twice.
            int found = World.Output.FindIndex(at, l => l.Contains(text));
            Assert.True(found >= 0, "not printed in order: " + text + "\n" + Output);
            at = found + 1;
        }
    }

    /// <summary>
    /// Fails on either a counted error or a printed "[error]" line, and shows the whole output.
    /// </summary>
    public static void NoErrors() { Assert.True(World.Errors == 0 && !Output.Contains("[error]"), Output); }
}
