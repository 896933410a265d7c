/*
 * Follows the story by timing. The intro runs from AuntCat to the salon queue, back to AuntCat
 * handing over the key, and then to OutSalon. It also checks that an OutSalon client walks in,
 * takes the table in the salon with the first hairstyle, and that the next walker is a different
 * character.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
    [Fact]
    public void TheIntroGoesToTheQueueAndBackToAuntCatWhoDropsTheKeyThenToTheSalonDoor()
    {
        Play.Boot("click Play\nwait 3.9");
        Assert.Equal("AuntCat", World.ActiveScene);
        Host.Wait(3.4f);
        // After 3.4 more seconds the queue scene is showing, and its first two people have Hand
        // and Idle1 triggers.
        Assert.Equal("ShowQueueInSalon", World.ActiveScene);
        Assert.Equal(new[] { "Hand", "Idle1" }, new[] { Host.Find("Person0").GetComponent<Animator>().triggers[0], Host.Find("Person1").GetComponent<Animator>().triggers[0] });
        Host.Wait(1);
        Animator hippi = Host.Find("Hippi").GetComponent<Animator>();
        Animator cat = Host.Find("AuntCat").GetComponent<Animator>();
        Assert.Equal(new[] { "Idle" }, hippi.triggers);
        Host.Wait(2);
        // Two seconds after Hippi's Idle, AuntCat plays Key, and three seconds later Hippi takes
        // the keys.
        Assert.Equal(new[] { "Key" }, cat.triggers);
        Host.Wait(3);
        Assert.Contains("TakeKeys", hippi.triggers);
        Host.Wait(4);
        // The sounds and scenes must appear in this order, with AuntCat's scene appearing twice
        // before OutSalon.
        Play.InOrder("[scene] AuntCat", "[sound] hp-3", "[scene] ShowQueueInSalon", "[music] Loop 6 song", "[sound] tolpa vozle dvery", "[sound] hp-4",
            "[scene] AuntCat", "[sound] hp-5", "[sound] hp-6", "[scene] OutSalon");
        Play.NoErrors();
    }

    [Fact]
    public void AClientOtherThanTheLastWalksToTheTableAndSitsInTheSalonWithTheFirstHairstyle()
    {
        Play.Boot("scene OutSalon\nwait 3.1");
        AHaracterController walking = Object.FindObjectOfType<AHaracterController>();
        // The client walking in at 3.1 seconds is not DogBoy.
        Assert.NotEqual(Personage.DogBoy, walking.personType);
        Host.Wait(8);
        Assert.Equal("InSalon", World.ActiveScene);
        AHaracterController client = RandomCharacterSelectionInSalon.Instance.client.GetComponent<AHaracterController>();
        // The salon client has the same type as the walker, and that type is stored as the current
        // client.
        Assert.Equal(walking.personType, client.personType);
        Assert.Equal(client.personType, MainGameController.Instance.currentClient);
        Assert.NotNull(client.transform.Find("Golova").Find("Hairstyle 1(Clone)"));
        Play.InOrder("[sound] bormot", "[sound] bormot", "[scene] InSalon", "[music] Loop 6 song");
        // One of the lines hp-12 to hp-15 is printed after the salon loads.
        Assert.Matches(@"\[sound\] hp-1[2-5]", Play.After("[scene] InSalon"));

        Host.Play("scene OutSalon\nwait 3.1");
        // The next walker in OutSalon has a different type from the previous client.
        Assert.NotEqual(client.personType, Object.FindObjectOfType<AHaracterController>().personType);
        Play.NoErrors();
    }
}
