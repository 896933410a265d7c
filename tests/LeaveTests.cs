/*
 * Follows a finished client out of the salon through the street scenes, checking positions,
 * animator triggers, scene changes and the purchase offer. Salon sets the tutorial flag and the
 * client on the MainGameController singleton, loads InSalon and runs the given script. The same
 * controller object survives the scene loads, so the tests read its counters and finishedClient
 * afterwards. Partner finds the greeting person as the character standing exactly at
 * start_pos_part.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaveTests
{
    // Boots into the salon with this client, the tutorial done, and plays the script.
    static MainGameController Salon(Personage client, string script)
    {
        Play.Boot();
        MainGameController game = MainGameController.Instance;
        game.tutorialPlayed = true;
        game.currentClient = client;
        Host.Play("scene InSalon\nwait 0.1\n" + script);
        return game;
    }

    static Animator Person(string name) { return Host.Find(name).GetComponent<Animator>(); }

    // The person of the crowd who came to greet the client.
    static AHaracterController Partner()
    {
        Vector3 at = Host.Find("start_pos_part").transform.position;
        // Single throws when no character or more than one stands there, so the lookup fails if
        // the partner has not arrived yet.
        return World.SceneObjects().Select(go => go.GetComponent<AHaracterController>()).Single(p => p != null && p.transform.position == at);
    }

    [Fact]
    public void AFinishedClientWalksOutWithItsHairAndTheStreetScenesFollowInTurn()
    {
        // Within 3.9 seconds after OK, the button stops accepting clicks, the client count is 1
        // and the client stands at EndPos.
        MainGameController game = Salon(Personage.DogBoy, "click OK\nwait 3.9");
        GameObject client = game.finishedClient;
        Assert.False(Host.Find("OK").GetComponent<Button>().interactable);
        Assert.Equal(1, game.countClient);
        Assert.Equal(Host.Find("EndPos").transform.position, client.transform.position);
        Host.Wait(2);
        Assert.Equal("OutSalon", World.ActiveScene);
        // The same GameObject appears in OutSalon, so the client survives the scene change, while
        // its hairstyle no longer has a Hair component.
        Assert.Same(client, Host.Find("DogBoy(Clone)"));
        Assert.Null(client.transform.Find("Golova").Find("Hairstyle 1(Clone)").GetComponent<Hair>());
        Assert.Equal(Host.Find("start_pos").transform.position, client.transform.position);
        Animator hippi = Person("Hippi");
        Host.Wait(4.6f);
        Assert.Equal("OutInStreet2", World.ActiveScene);
        // Hippi's recorded triggers are Talk and then Idel.
        Assert.Equal(new[] { "Talk", "Idel" }, hippi.triggers);
        Play.InOrder("[scene] OutSalon", "[sound] bormot", "[sound] bormot", "[scene] OutInStreet2");

        // a boy is greeted by a girl's curtsy and answers with an invitation
        Host.Wait(13);
        Assert.Equal(Sex.female, Partner().sex);
        Assert.Equal(new[] { "Knikson" }, Partner().GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Invitation" }, client.GetComponent<Animator>().triggers);

        // the next client leaves by car
        Host.Wait(18);
        // Twenty-and-a-half seconds after the second OK, finishedClient is null, the car stands at
        // centerPosCar and the Flashes animator's Status lies between 1 and 3.
        Host.Play("click OK\nwait 20.5");
        Assert.Null(game.finishedClient);
        Assert.Equal(Host.Find("centerPosCar").transform.position, World.SceneObjects().Single(go => go.name.StartsWith("Car")).transform.position);
        Assert.InRange(Person("Flashes").GetFloat("Status"), 1, 3);
        Host.Wait(3.5f);
        // The scenes run back to InSalon for the second client, then through OutSalon and
        // OutInStreet with the audience sound.
        Play.InOrder("[scene] OutInStreet2", "[scene] OutSalon", "[scene] InSalon", "[scene] OutSalon", "[scene] OutInStreet", "[sound] audience", "[scene] OutSalon");
        Play.NoErrors();
    }

    [Fact]
    public void RestartReloadsTheSalonAndDropsTheFinishedClient()
    {
        MainGameController game = Salon(Personage.CatGirl, "click OK\nwait 2");
        GameObject client = game.finishedClient;
        // Restart reloads InSalon. The old client then compares equal to null through the stub's
        // operator, one character remains and firstPlay is set again.
        Host.Play("click Restart\nwait 5");
        Assert.Equal("InSalon", World.ActiveScene);
        Assert.Null(game.finishedClient);
        Assert.True(client == null);
        Assert.Single(World.SceneObjects(), go => go.GetComponent<AHaracterController>() != null);
        Assert.True(game.firstPlay);
        Play.InOrder("[scene] InSalon", "[scene] InSalon");
        Play.NoErrors();
    }

    [Fact]
    public void AGirlIsGreetedByABoyAnswersWalksOffToCheersThenThePurchaseOfferComesAtTheMark()
    {
        MainGameController game = Salon(Personage.CatGirl, "click OK\nwait 16");
        // Setting countClientToCompare to the current count of 1 is what brings PurchaseScene at
        // the end of this walk.
        game.countClientToCompare = 1;
        Random.InitState(3); // the boy who comes kneels with a flower
        Host.Wait(5.5f);
        AHaracterController partner = Partner();
        Animator client = game.finishedClient.GetComponent<Animator>();
        // The doors open and close for the arriving partner.
        Assert.Equal(new[] { "Opening", "Closing" }, Person("Doors").triggers);
        Assert.Equal(Sex.male, partner.sex);
        Assert.Equal(new[] { "OnKnee" }, partner.GetComponent<Animator>().triggers);
        Assert.True(partner.transform.Find("Flower").GetComponent<SpriteRenderer>().enabled);
        Host.Wait(3);
        Assert.Equal(new[] { "TakeFlower" }, client.triggers);
        Assert.True(client.transform.Find("Flower").GetComponent<SpriteRenderer>().enabled);
        Host.Wait(4);
        // Four seconds after the flower, client and partner stand at their out positions while
        // RacoonBoy cheers.
        Assert.Equal(Host.Find("out_pos_client").transform.position, client.transform.position);
        Assert.Equal(Host.Find("out_pos_partner").transform.position, partner.transform.position);
        Assert.Contains("Happy", Person("RacoonBoy").triggers);
        Host.Wait(3.5f);
        Assert.Equal("PurchaseScene", World.ActiveScene);
        Play.NoErrors();
    }

    [Fact]
    public void TheOfferSkipsTheThirdAndEighthClientAndComesOnlyWhileAdsAreOn()
    {
        Play.Boot();
        try
        {
            // Each pair holds a client count and whether the ad-free product is bought. Counts 3
            // and 8 with ads on, and 5 with ads off, all return to OutSalon without the offer.
            foreach (int[] c in new[] { new[] { 3, 0 }, new[] { 8, 0 }, new[] { 5, 1 } })
            {
                MainGameController.Instance.countClient = MainGameController.Instance.countClientToCompare = c[0];
                // The purchase lives in a static list, so the finally block clears it to keep
                // later tests running with ads on.
                BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, c[1] == 1);
                // Firing FinishLevel as an event ends the street level at once instead of waiting
                // out its walk.
                Host.Play("scene OutInStreet2\nevent OutInStreetSceneController2 FinishLevel\nwait 0.1");
                Assert.Equal("OutSalon", World.ActiveScene);
            }
        }
        finally
        {
            BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, false);
        }
        Play.NoErrors();
    }
}
