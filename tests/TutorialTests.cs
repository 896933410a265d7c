/*
 * Tests the first-play tutorial. The buttons stay locked while a finger demonstrates tools, pages
 * the bar and points at OK. Each later tool hint appears only once. Reloading the salon, or
 * booting with the tutorial marked played, skips the finger and its voice lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static bool Active(string button) { return Host.Find(button).GetComponent<Button>().interactable; }

    static bool Pressed(string button) { return Host.Find(button).GetComponent<Animator>().triggers.Contains("Pressed"); }

    static bool Lit(int point) { return Host.Find("Point" + point).GetComponent<Image>().color == Color.white; }

    [Fact]
    public void OnAFirstPlayTheFingerShowsEachButtonAndOKThenEachToolHintsOnceAndLaterPlaysSkipIt()
    {
        Play.Boot("scene InSalon\nwait 0.1");
        Assert.False(Active("Wash") || Active("OK"));
        Host.Wait(2.1f);
        GameObject finger = Host.Find("Finger");
        // After 2.1 seconds the finger sits on Slot2 and Towel shows Pressed.
        Assert.True(Pressed("Towel") && finger.transform.position == Host.Find("Slot2").transform.position);
        Host.Wait(1.1f);
        Assert.True(Pressed("Dry") && Lit(1) && finger.activeSelf);
        // The finger has moved into an x range of 1.2 to 3 while the second page point is lit.
        Assert.InRange(finger.transform.position.x, 1.2f, 3f);
        Host.Wait(7.5f);
        // The bar has returned to the first page, and the finger is hidden while Foam is still
        // locked.
        Assert.True(Lit(0) && !finger.activeSelf && !Active("Foam"));
        Host.Wait(1.2f);
        Assert.True(finger.activeSelf && finger.transform.position == Host.Find("OK").transform.position);
        Host.Wait(2f);
        // Two seconds after the finger points at OK, the tools and OK become interactable and the
        // finger hides.
        Assert.True(Active("Foam") && Active("OK") && !finger.activeSelf);

        Host.Play("click Foam\nwait 3.5\nclick Cut\nwait 3.2");
        Assert.True(finger.activeSelf && finger.transform.position == Host.Find("Slot3").transform.position);
        Host.Play("click Grow\nclick Foam\nwait 3.5");
        // The second Foam tap shows no finger, because the hint had already been shown once.
        Assert.False(finger.activeSelf);
        Play.InOrder("[sound] hp-33", "[sound] hp-16", "[sound] hp-17", "[sound] hp-24", "[sound] hp-26");
        // The hp-16 line appears exactly once.
        Assert.Single(World.Output.FindAll(l => l == "[sound] hp-16"));

        Host.Play("scene InSalon\nwait 0.1");
        Assert.True(Active("Wash"));
        Host.Play("click Wash\nwait 1");
        // Reloading the salon in the same run unlocks Wash at once, and its hint line does not
        // play.
        Assert.DoesNotContain("hp-18", Play.Output);
        Play.NoErrors();
        Play.Boot();
        MainGameController.Instance.tutorialPlayed = true;
        Host.Play("scene InSalon\nwait 0.1");
        // A fresh boot with the tutorial marked as played has no Finger object, and Shave is
        // interactable immediately.
        Assert.True(Host.Find("Finger") == null && Active("Shave"));
        Host.Play("click Shave\nwait 1");
        Assert.DoesNotContain("hp-25", Play.Output);
        Play.NoErrors();
    }
}
