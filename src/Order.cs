/*
 * Builds a random coffee order and checks a served drink against it. GenerateOrder picks a size
 * and one index into each of six option tables. For each pick it keeps the display text and the
 * code at the same index of the matching Map table, then returns a sentence listing the options in
 * shuffled order. CheckOrder compares a served cup and codes against the stored size and codes, so
 * its result only means something after GenerateOrder has run on the same instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Order
{

    public static string[] Size = {
    "small", 
    "medium", 
    "large", 
    "extra-large"
    };

    public static string[] Decaf = {
    "none",
    "decaf", 
    "half-decaf"
    };

    /// <summary>
    /// Each Map table runs parallel to the table above it, so entry i of Decaf pairs with entry i
    /// of DecafMap. Every pair here has equal length, so an index drawn from one is valid in the
    /// other, and index 0 pairs "none" with an empty code.
    /// </summary>
    public static string[] DecafMap = {
    string.Empty,
    "X",
    "1/2"
    };

    public static string[] Shots = {
    "none",
    "1 shot", 
    "2 shots", 
    "3 shots"
    };
    public static string[] ShotsMap = {
    string.Empty,
    "1",
    "2",
    "3"
    };
    public static string[] Syrup = {
    "none",
    "almond", 
    "caramel", 
    "chai", 
    "classic", 
    "cinnamon", 
    "hazelnut", 
    "irish cream", 
    "mocha", 
    "peppermint", 
    "raspberry", 
    "sugar-free hazelnut", 
    "sugar-free vanilla", 
    "vanilla", 
    "valecia", 
    "white chocolate mocha"
    };
    public static string[] SyrupMap = {
    string.Empty,
    "A",
    "C",
    "CH",
    "CL",
    "CN",
    "H",
    "I",
    "MO",
    "P",
    "R",
    "SFH",
    "SFV",
    "V",
    "VA",
    "WM"
    };

    public static string[] Milk = {
    "none",
    "breve", 
    "eggnog", 
    "whole non-fat", 
    "non-fat", 
    "soy", 
    "organic"
    }; 
    public static string[] MilkMap = {
    string.Empty,
    "B",
    "E",
    "%",
    "N",
    "S",
    "O"
    };

    public static string[] Custom = {
    "none",
    "add chips", 
    "caramel sauce", 
    "dry"
    };
    public static string[] CustomMap = {
    string.Empty,
    "CHIP",
    "CR",
    "D"
    };

    public static string[] Drink = {
    "none",
    "caffe americano", 
    "cafe au lait", 
    "brewed coffee"
    };
    public static string[] DrinkMap = {
    string.Empty,
    "A",
    "AL",
    "BC"
    };

    /// <summary>
    /// currentSize stays empty until GenerateOrder runs; the six-slot arrays are ordered decaf,
    /// shots, syrup, milk, custom, drink.
    /// </summary>
    string currentSize;
    int[] currentOrder;
    string[] currentOrderStrings;
    string[] currentOrderStringsMap;
    string[] currentOrderStringsShuffled;

    public Order()
    {
        currentSize = string.Empty;
        currentOrder = new int[6];
        currentOrderStrings = new string[6];
        currentOrderStringsMap = new string[6];
        currentOrderStringsShuffled = new string[6];
    }

    public bool CheckOrder(string servedSize, string[] servedOrder)
    {
        //check size
        if ( (currentSize.Equals("small") && !servedSize.Equals("SmallCup")) ||
           (currentSize.Equals("medium") && !servedSize.Equals("MediumCup")) ||
           (currentSize.Equals("large") && !servedSize.Equals("LargeCup")) ||
           (currentSize.Equals("extra-large") && !servedSize.Equals("XLargeCup"))
           )
        {//size doesn't match
            Debug.Log("sizes don't match: " + servedSize + " " + currentSize);
            return false;
        }

        //check options
        for (int i = 0; i < currentOrder.Length; i++)
        {
            // servedOrder must have at least six entries; an unpicked (null) entry counts as empty.
            if ( string.IsNullOrEmpty(servedOrder[i]) && !string.IsNullOrEmpty(currentOrderStringsMap[i]))
            {
                Debug.Log("on empty: " + servedOrder[i] + "--" + currentOrderStringsMap[i]);
                return false;
            }

            // Combined with the previous check, a null served entry passes only when the expected
            // code is empty, and any non-null entry must equal the code exactly.
            if ( servedOrder[i] != null && !servedOrder[i].Equals( currentOrderStringsMap[i] ) )
            {
                Debug.Log("options don't match: " + servedOrder[i] + " " + currentOrderStringsMap[i]);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// check needs at least seven slots: slot 0 records the size and slot i+1 records option i.
    /// This overload does not stop at the first mismatch, so every wrong slot is marked false, and
    /// it returns true only if all slots stay true.
    /// </summary>
    public bool CheckOrder(string servedSize, string[] servedOrder, bool[] check)
    {
        //reset
        for (int i = 0; i < check.Length; i++)
        {
            // Clears flags left over from an earlier call.
            check[i] = true;
        }

        //check size
        if ((currentSize.Equals("small") && !servedSize.Equals("SmallCup")) ||
           (currentSize.Equals("medium") && !servedSize.Equals("MediumCup")) ||
           (currentSize.Equals("large") && !servedSize.Equals("LargeCup")) ||
           (currentSize.Equals("extra-large") && !servedSize.Equals("XLargeCup"))
           )
        {//size doesn't match
            Debug.Log("sizes don't match: " + servedSize + " " + currentSize);
            check[0] = false;
        }

        //check options
        for (int i = 0; i < currentOrder.Length; i++)
        {
            if (string.IsNullOrEmpty(servedOrder[i]) && !string.IsNullOrEmpty(currentOrderStringsMap[i]))
            {
                Debug.Log("on empty: " + servedOrder[i] + "--" + currentOrderStringsMap[i]);
                check[i + 1] = false;
            }

            if (servedOrder[i] != null && !servedOrder[i].Equals(currentOrderStringsMap[i]))
            {
                Debug.Log("options don't match: " + servedOrder[i] + " " + currentOrderStringsMap[i]);
                check[i + 1] = false;
            }
        }

        bool result = true;
        for (int i = 0; i < check.Length; i++)
        {
            result = result && check[i];
        }
        return result;
    }

    public string GenerateOrder()
    {
        // Random.Range with int bounds excludes the upper bound, so every index falls in 0 to
        // Length-1.
        currentSize = Size[Random.Range(0, Size.Length)];

        currentOrder[0] = Random.Range(0, Decaf.Length);
        currentOrderStrings[0] = Decaf[currentOrder[0]];
        currentOrderStringsMap[0] = DecafMap[currentOrder[0]];

        currentOrder[1] = Random.Range(0, Shots.Length);
        currentOrderStrings[1] = Shots[currentOrder[1]];
        currentOrderStringsMap[1] = ShotsMap[currentOrder[1]];

        currentOrder[2] = Random.Range(0, Syrup.Length);
        currentOrderStrings[2] = Syrup[currentOrder[2]];
        currentOrderStringsMap[2] = SyrupMap[currentOrder[2]];

        currentOrder[3] = Random.Range(0, Milk.Length);
        currentOrderStrings[3] = Milk[currentOrder[3]];
        // Milk indices 3 and up get " milk" added to the display text only, so "soy" becomes "soy
        // milk" while the code stays "S".
        if (currentOrder[3] >= 3)
        {
            currentOrderStrings[3] += " milk";
        }
        currentOrderStringsMap[3] = MilkMap[currentOrder[3]];

        currentOrder[4] = Random.Range(0, Custom.Length);
        currentOrderStrings[4] = Custom[currentOrder[4]];
        currentOrderStringsMap[4] = CustomMap[currentOrder[4]];

        currentOrder[5] = Random.Range(0, Drink.Length);
        currentOrderStrings[5] = Drink[currentOrder[5]];
        currentOrderStringsMap[5] = DrinkMap[currentOrder[5]];
        
        
        //randomize everything but the size
        currentOrderStrings.CopyTo(currentOrderStringsShuffled, 0);
        // Swaps each slot t with a random slot from t to the end, a Fisher-Yates shuffle of the
        // display texts; the size is kept apart and always leads the sentence.
        for (int t = 0; t < currentOrderStringsShuffled.Length; t++)
        {
            string tmp = currentOrderStringsShuffled[t];
            int r = Random.Range(t, currentOrderStringsShuffled.Length);
            currentOrderStringsShuffled[t] = currentOrderStringsShuffled[r];
            currentOrderStringsShuffled[r] = tmp;
        }

        string result = string.Empty;
        for (int i = 0; i < currentOrderStringsShuffled.Length; i++)
        {
            // Each kept option adds a leading space and, unless it sits in the final slot, a
            // trailing comma, and the Trim strips a comma left after the last kept option. For
            // example, decaf, none, 2 shots, none, none, none builds " decaf, 2 shots," and
            // returns "medium decaf, 2 shots".
            if (!currentOrderStringsShuffled[i].Equals("none"))
            {
                result += " " + currentOrderStringsShuffled[i];
                if (i != currentOrderStringsShuffled.Length - 1)
                {
                    result += ",";
                }
            }
        }
        result = result.Trim(',');

        // All six options drew "none", so only the size is named.
        if (string.IsNullOrEmpty(result))
        {
            return currentSize + " coffee";
        }

        return currentSize + result;
    }
}
