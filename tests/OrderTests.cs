/*
 * Checks Order on its own: GenerateOrder's spoken text, read back with Play's Parse, and
 * CheckOrder's verdict with its optional seven-entry check array, where index 0 stands for the cup
 * and index s + 1 for slot s.
 */
using System.Linq;
using Xunit;

public class OrderTests : Play {

    [Fact]
    public void GenerateOrderSaysASizeThenEachShuffledSlotOnceWithoutNone () {
        Order order = new Order ();
        // 300 orders give enough variety for the sampling asserts below.
        string[] said = Enumerable.Range (0, 300).Select (_ => order.GenerateOrder ()).ToArray ();
        foreach (string o in said) {
            (string size, string[] codes) = Parse (o);
            Assert.Contains (size, Order.Size);
            Assert.NotNull (codes);
            Assert.DoesNotContain ("none", o);
        }
        // Milk from "whole non-fat" on gets " milk", the others don't.
        Assert.Contains (said, o => o.Contains ("whole non-fat milk"));
        Assert.DoesNotContain (said, o => o.Contains ("breve milk") || o.Contains ("eggnog milk"));
        // Shuffled: the slots don't always come in their fixed order.
        Assert.Contains (said, o => o.IndexOf ("shot") >= 0 && o.IndexOf ("decaf") > o.IndexOf ("shot"));
        Assert.Contains (said, o => o.IndexOf ("decaf") >= 0 && o.IndexOf ("shot") > o.IndexOf ("decaf"));

        // Draws up to a million orders to find one with every slot empty, which must be said as
        // just the size and "coffee".
        string plain = Enumerable.Range (0, 1000000).Select (_ => order.GenerateOrder ()).First (o => Parse (o).codes.All (c => c == string.Empty));
        Assert.Matches ("^(small|medium|large|extra-large) coffee$", plain);
    }

    [Fact]
    public void CheckOrderTakesTheRightCupAndMarksEveryWrongPart () {
        Order order = new Order ();
        (string size, string[] codes) = Parse (order.GenerateOrder ());
        // Redraws until the order has both an empty and a filled slot, as the later cases need
        // both.
        while (codes.All (c => c == string.Empty) || codes.All (c => c != string.Empty)) {
            (size, codes) = Parse (order.GenerateOrder ());
        }
        // The cup name sits at the same index in Scenes.Cups as the size in Order.Size.
        string cup = Scenes.Cups[System.Array.IndexOf (Order.Size, size)];
        bool[] check = new bool[7];
        Assert.True (order.CheckOrder (cup, codes));
        // The check array is filled on a right order too, all true.
        Assert.True (order.CheckOrder (cup, codes, check));
        Assert.All (check, Assert.True);

        for (int s = 0; s < 6; s++) {
            string[] served = (string[])codes.Clone ();
            // Swaps the slot between its codes 1 and 2, so the value is valid but wrong; only
            // check[s + 1] turns false.
            served[s] = codes[s] == Scenes.Codes[s][1] ? Scenes.Codes[s][2] : Scenes.Codes[s][1];
            Assert.False (order.CheckOrder (cup, served));
            Assert.False (order.CheckOrder (cup, served, check));
            Assert.Equal (Enumerable.Range (0, 7).Select (i => i != s + 1), check);
        }

        // A wrong cup and a slot left empty that the order fills: both marked.
        string[] missing = (string[])codes.Clone ();
        int filled = System.Array.FindIndex (codes, c => c != string.Empty);
        missing[filled] = string.Empty;
        string otherCup = Scenes.Cups.First (c => c != cup);
        Assert.False (order.CheckOrder (cup, missing));
        Assert.False (order.CheckOrder (otherCup, codes));
        Assert.False (order.CheckOrder (otherCup, missing, check));
        // The cup and the emptied slot are false; all else stays true.
        Assert.Equal (Enumerable.Range (0, 7).Select (i => i != 0 && i != filled + 1), check);

        // An unpicked (null) slot counts as empty, whether the order fills it or not.
        string[] unpicked = (string[])codes.Clone ();
        // A null slot where the order has none still passes.
        unpicked[System.Array.IndexOf (codes, string.Empty)] = null;
        Assert.True (order.CheckOrder (cup, unpicked));
        Assert.True (order.CheckOrder (cup, unpicked, check));
        unpicked[filled] = null;
        Assert.False (order.CheckOrder (otherCup, unpicked, check));
        Assert.Equal (Enumerable.Range (0, 7).Select (i => i != 0 && i != filled + 1), check);
    }
}
