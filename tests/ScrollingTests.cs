/*
 * Tests paging in the salon. The tool bar moves four buttons per arrow tap or snapped drag, and
 * its arrows hide at the ends. The colour strip moves one button per tap. The items scrollbar sets
 * the panel to either end.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScrollingTests
{
    /// <summary>
    /// Marks the tutorial as played so it cannot take over the buttons, then waits for the salon to
    /// settle.
    /// </summary>
    static void Salon()
    {
        Play.Boot();
        MainGameController.Instance.tutorialPlayed = true;
        Host.Play("scene InSalon\nwait 2.1");
    }

    static float X(string name) { return ((RectTransform)Host.Find(name).transform).anchoredPosition.x; }

    static string Arrows(string left, string right) { return (Host.Find(left).activeSelf ? " <" : "") + (Host.Find(right).activeSelf ? " >" : ""); }

    // The first button on show, the page points (o white, . grey) and the arrows shown.
    static string Bar()
    {
        // Anchored x divided by -200 gives the first visible button; for example, -800 gives 4. A
        // point's red value of 1 prints o, 0.5 prints a dot, and anything else prints ?.
        return (int)Math.Round(-X("Panel") / 200) + " " + string.Concat(Enumerable.Range(0, 4).Select(i => Host.Find("Point" + i).GetComponent<Image>().color.r switch { 1f => "o", 0.5f => ".", _ => "?" })) + Arrows("Left", "Right");
    }

    static string[] Taps(float wait, Func<string> state, params string[] arrows)
    {
        // Clicks each arrow in turn, waits, then records the state returned by the callback.
        return arrows.Select(a => { Host.Play("click " + a + "\nwait " + wait); return state(); }).ToArray();
    }

    [Fact]
    public void EachArrowTapMovesTheBarAPageOfFourAndLightsItsPointTheArrowsHideAtTheEnds()
    {
        Salon();
        Assert.Equal("0 o... >", Bar());
        // Right goes from 0 to 4, 8 and 12; on the last page Right is hidden. Left steps back to
        // 0, where Left is hidden.
        Assert.Equal(new[] { "4 .o.. < >", "8 ..o. < >", "12 ...o <", "8 ..o. < >", "4 .o.. < >", "0 o... >" },
            Taps(1, Bar, "Right", "Right", "Right", "Left", "Left", "Left"));
        Play.NoErrors();
    }

    [Fact]
    public void ADragResetsTheToolsHidesThePanelAndSnapsToAPageNotOnceTheLevelIsFinished()
    {
        Salon();
        Host.Play("click Paint\ndrag Bar -4 -8.54");
        // Starting a drag sends Normal to the selected tool and Hide to the colour panel.
        Assert.Equal(new[] { "Normal" }, Host.Find("Paint").GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Hide" }, Host.Find("ColourPanel").GetComponent<Animator>().triggers);
        Host.Play("drop Bar\nwait 1");
        // Releasing after a leftward drag snaps to the next page, 4.
        Assert.Equal("4 .o.. < >", Bar());
        Host.Play("drag Bar 4 -8.54\ndrop Bar\nwait 1");
        Assert.Equal("0 o... >", Bar());

        // Once OK finishes the level, dragging no longer moves the bar, and the Right arrow is not
        // interactable.
        Host.Play("click OK\ndrag Bar -4 -8.54");
        Assert.Equal("0 o... >", Bar());
        Host.Play("drop Bar\nwait 1\nclick Right");
        Assert.Equal("0 o... >", Bar());
        Assert.Contains("[host] Right is not interactable", Play.Output);
        Play.NoErrors();
    }

    [Fact]
    public void ADragPagesTheBarAfterAPressAboveItAndAfterArrowTapsAndTheColourStripCanBeDraggedAfterATap()
    {
        Salon();
        // A press above the bar before the drag does not stop the drag from paging.
        Host.Play("down 0 2\nup\ndrag Bar -4 -8.54\ndrop Bar\nwait 1");
        Assert.Equal("4 .o.. < >", Bar());
        Host.Play("click Right\nwait 1\nclick Right\nwait 1\ndrag Bar 2 -8.54\ndrop Bar\nwait 1.5");
        Assert.Equal("8 ..o. < >", Bar());
        Host.Play("click Paint\nclick ColourRight\nwait 2.5\ndrag ColourScroll -3 6.25\ndrop ColourScroll\nwait 2");
        // Colours x divided by -100 gives the first visible colour. One tap gives 1, and the drag
        // then carries the strip to 4.
        Assert.Equal(4, (int)Math.Round(-X("Colours") / 100));
        Play.NoErrors();
    }

    [Fact]
    public void TheColourStripMovesAButtonATapBetweenItsEndsAndTheScrollBarPutsItsPanelAtAnEnd()
    {
        Salon();
        Host.Play("click Paint");
        Func<string> strip = () => (int)Math.Round(-X("Colours") / 100) + Arrows("ColourLeft", "ColourRight");
        Assert.Equal("0 >", strip());
        // The strip's ends are 0 and 6; at 6 the right arrow hides, and Left goes back to 5.
        Assert.Equal(new[] { "1 < >", "2 < >", "3 < >", "4 < >", "5 < >", "6 <", "5 < >" },
            Taps(2.5f, strip, "ColourRight", "ColourRight", "ColourRight", "ColourRight", "ColourRight", "ColourRight", "ColourLeft"));

        Host.Play("click BusiCravats\ndrag Scrollbar 5 -6\ndrop Scrollbar\nwait 0.1");
        // Dragging the scrollbar right puts Items at -716, and dragging it left returns Items to
        // 0.
        Assert.Equal(-716f, X("Items"));
        Host.Play("drag Scrollbar -5 -6\ndrop Scrollbar\nwait 0.1");
        Assert.Equal(0f, X("Items"));
        Play.NoErrors();
    }
}
