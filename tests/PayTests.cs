/*
 * Tests the payment scene. After Candy is tapped onto the plate, a coin dragged there is kept only
 * if the running sum stays within the price. Any other coin goes back to its starting position. A
 * second tapped object, Toy, is refused because the plate is no longer empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PayTests
{
    static string Text(string name) { return Host.Find(name).GetComponent<TextMesh>().text; }

    [Fact]
    public void CoinsOnThePlateAddUpWithinThePriceOthersGoBackAndATappedObjectGoesOnThePlateWhileItIsEmpty()
    {
        Play.Boot();
        UnityEngine.Random.InitState(9); // the price: 16
        Host.Play("scene PayScene\nwait 0.1\npointerdown Candy\npointerdown Plate");
        GameObject[] coins = new[] { "Coin20", "Coin10", "Coin5", "Coin2", "Coin1" }.Select(Host.Find).ToArray();
        Vector3[] starts = coins.Select(c => c.transform.position).ToArray();
        Assert.Equal("16", Text("Prise"));

        // A coin dropped anywhere but the plate returns to its start, and Payed stays empty.
        Host.Play("drag Coin1 3 3\ndrop Toy\nwait 5");
        Assert.Equal(starts[4], coins[4].transform.position);
        Assert.Equal("", Text("Payed"));

        // 20 passes the price, 10 and 5 make 15, 2 would pass it, 1 makes 16.
        Host.Play(string.Concat(coins.Select(c => "drag " + c.name + " 0 0\ndrop Plate\n")) + "wait 5\npointerdown Toy\npointerdown Plate");
        Transform plate = Host.Find("Plate").transform;
        Assert.Equal("16", Text("Payed"));
        // The plate's children are the tapped Candy followed by the accepted coins in drop order;
        // Toy is absent.
        Assert.Equal(new[] { "Candy", "Coin10", "Coin5", "Coin1" }, plate.Cast<Transform>().Select(t => t.name));
        // Accepted coins 10, 5 and 1 get sorting orders 4, 5 and 6 in the order they were dropped.
        Assert.Equal(new[] { 4, 5, 6 }, new[] { 1, 2, 4 }.Select(i => coins[i].GetComponent<SpriteRenderer>().sortingOrder));
        // The rejected 20 and 2 coins are back where they started.
        Assert.Equal(starts[0], coins[0].transform.position);
        Assert.Equal(starts[3], coins[3].transform.position);
        Play.NoErrors();
    }
}
