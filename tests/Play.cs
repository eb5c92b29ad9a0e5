using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game anew through example/'s host for each test, and plays it by its typed commands;
/// the log (sounds and Debug.Log) is kept to read.
/// </summary>
public abstract class Play {

    protected readonly StringWriter log = new StringWriter ();

    protected Play () {
        Engine.Reset ();
        GameParameters.Instance = null;
        CupsResourcesManager.Instance = null;
        Console.SetError (log);
        Host.Start ();
    }

    protected static void Do (params string[] commands) {
        foreach (string command in commands) {
            Assert.Equal (string.Empty, Host.Run (command));
        }
    }

    protected static T Find<T> (string name) where T : Component {
        return GameObject.Find (name).GetComponent<T> ();
    }

    protected static string Scene {
        get { return SceneManager.sceneName; }
    }

    /// <summary>From the landing scene into a session of that mode, faded in.</summary>
    protected static void StartSession (string modeButton) {
        Do ("wait 2");
        for (int i = Array.IndexOf (new[] { "ThreeMinuteSpreeBtn", "EightMinuteSpreeBtn", "BrewLikeAProBtn" }, modeButton); i > 0; i--) {
            Do ("click GoRight", "wait 1");
        }
        Do ("click " + modeButton, "wait 4");
        Assert.Equal ("GameScene", Scene);
    }

    /// <summary>Reads the order from the order text and serves it, or the next size up in its place.</summary>
    protected static void Serve (bool right) {
        (string size, string[] codes) = Parse (Find<Text> ("OrderText").text);
        int s = Array.IndexOf (Order.Size, size);
        Do ("click " + Scenes.Sizes[right ? s : (s + 1) % 4]);
        for (int i = 0; i < codes.Length; i++) {
            if (codes[i] != string.Empty) {
                Pick (Scenes.Options[i], codes[i]);
            }
        }
        Do ("click ServeBtn", "wait 1.2");
    }

    /// <summary>Opens the option's list unless it is open, drags the value to the centre and clicks it.</summary>
    protected static void Pick (string option, string code) {
        if (GameObject.Find (option + "Scroll") == null) {
            Do ("click " + option);
        }
        float x = GameObject.Find (option + "Scroll").transform.Find (code).position.x;
        Do (FormattableString.Invariant ($"drag {option}Scroll {-x}"), "click " + code);
    }

    /// <summary>
    /// The size and the six slot codes of an order as the customer says it, or null where a part is
    /// not one that Order's lists show.
    /// </summary>
    protected static (string size, string[] codes) Parse (string said) {
        string order = Regex.Match (said, @"^(?:Make me a |I'll have a |One |Can I have a )?(.*?)(?:, please\.|\.|\?)?$").Groups[1].Value;
        string[] parts = order.Split (' ', 2);
        string[] codes = Enumerable.Repeat (string.Empty, 6).ToArray ();
        string[][] names = { Order.Decaf, Order.Shots, Order.Syrup, Order.Milk, Order.Custom, Order.Drink };
        foreach (string item in parts[1] == "coffee" ? new string[0] : parts[1].Split (", ")) {
            int slot = Enumerable.Range (0, 6).FirstOrDefault (s => Shown (names[s], s).Contains (item), -1);
            if (slot < 0 || codes[slot] != string.Empty) {
                return (parts[0], null);
            }
            codes[slot] = Scenes.Codes[slot][Array.IndexOf (Shown (names[slot], slot), item)];
        }
        return (parts[0], codes);
    }

    static string[] Shown (string[] names, int slot) {
        return names.Select ((n, i) => n == "none" ? null : slot == 3 && i >= 3 ? n + " milk" : n).ToArray ();
    }
}
