/*
 * Drives the salon's accessory panels with scripted pointer input, then checks which accessories
 * the client wears and which stay in the panel. Salon boots the game and sets the client and the
 * tutorial flag on the game singleton before loading InSalon. Worn reads the accessory on the
 * client by its lowercase name. InPanel reads a slot's Icon child, which the assertions expect to
 * be hidden while that item is worn.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccessoryTests
{
    static void Salon(Personage client)
    {
        Play.Boot();
        MainGameController.Instance.currentClient = client;
        MainGameController.Instance.tutorialPlayed = true;
        Host.Play("scene InSalon\nwait 2.5");
    }

    static bool Worn(string name) { return Host.Find(name).activeSelf; }

    static bool InPanel(string item) { return Host.Find(item + "/Icon").activeSelf; }

    [Fact]
    public void DraggingFromThePanelPutsOnOrSwapsTheAccessoryElsewhereItGoesBackAndPressingOnItTakesItOff()
    {
        Salon(Personage.CatGirl);
        Host.Play("click BusiCravats\nwait 0.5");
        Assert.Equal("busi 1", Host.Find("Busi 0/Icon").GetComponent<Image>().sprite.name);
        Host.Play("pointerdown Busi 0\nmove 0.31 -3.1\nup");
        Assert.True(Worn("busi 1"));
        Assert.False(InPanel("Busi 0"));
        // Dropping a second cravat on the same spot swaps the two: the first returns to its slot
        // and the second's icon hides.
        Host.Play("pointerdown Busi 1\nmove 0.31 -3.1\nup");
        Assert.True(Worn("busi 2") && !Worn("busi 1") && InPanel("Busi 0") && !InPanel("Busi 1"));
        // A drag that ends far from the client, at -6 3, sends the item back to its panel and puts
        // nothing on.
        Host.Play("pointerdown Busi 2\nmove -6 3\nup");
        Assert.True(InPanel("Busi 2") && !Worn("busi 3"));
        // A drag that starts on the worn item itself and ends away from the client takes it off
        // and shows its slot again.
        Host.Play("down 0.31 -3.1\nmove -6 3\nup");
        Assert.True(!Worn("busi 2") && InPanel("Busi 1"));
        Play.InOrder("[sound] poyavlenie ikonok", "[sound] primerka");

        Salon(Personage.DogBoy);
        Host.Play("click Glasses\nwait 0.5");
        Assert.Equal("glasses 3", Host.Find("Glasses 2/Icon").GetComponent<Image>().sprite.name);
        // For DogBoy the drop point that worked for CatGirl misses. Only a drop lower, at y -1.3,
        // puts the glasses on.
        Host.Play("pointerdown Glasses 2\nmove 0.31 -3.1\nup");
        Assert.True(InPanel("Glasses 2") && !Worn("glasses 3"));
        Host.Play("pointerdown Glasses 2\nmove 0.31 -1.3\nup\nwait 4.5");
        Assert.True(Worn("glasses 3"));
        // The panel's recorded triggers hold only Show, and 0.6 seconds later only Hide.
        Animator panel = Host.Find("GlassesPanel(Clone)").GetComponent<Animator>();
        Assert.Equal(new[] { "Show" }, panel.triggers);
        Host.Wait(0.6f);
        Assert.Equal(new[] { "Hide" }, panel.triggers);
        Play.NoErrors();
    }
}
