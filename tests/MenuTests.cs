/*
 * Checks the menu toggles. Clicking Sounds twice and Vibro once leaves sound on and vibration off.
 * The settings are saved to the boot folder and read back after a quit and reboot. Play loads the
 * AuntCat scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TogglesKeepTheSettingsClicksSoundAndVibrateOnlyWhenOnAndPlayLoadsTheIntro()
    {
        Play.Boot("click Sounds\nclick Vibro\nclick Sounds");
        Assert.True(GameSettings.IsSoundsEnabled());
        Assert.False(GameSettings.IsVibroEnabled());
        Assert.False(Host.Find("Music").activeSelf);
        Play.InOrder("[sound] Button - Click", "[vibrate]", "[sound] Button - Click", "[sound] Button - Click");
        // Exactly one vibrate line is printed, although there are three clicks.
        Assert.Single(World.Output.FindAll(l => l == "[vibrate]"));

        Host.Command("click Sounds");
        Host.Quit();
        string folder = Play.Folder;
        // Rebooting on the same save folder must read back the state left by the fourth click,
        // which turned sound off.
        Host.Boot(folder);
        Assert.False(GameSettings.IsSoundsEnabled());
        Assert.False(GameSettings.IsVibroEnabled());

        Host.Play("click Play\nwait 0.1");
        Assert.Equal("AuntCat", World.ActiveScene);
    }
}
