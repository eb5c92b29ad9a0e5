/*
 * Checks the landing scene: GoLeft and GoRight slide three mode panels by one screen width, with
 * one nav dot per panel lit white for the current one; Escape quits; a mode button stores the mode
 * in GameParameters, disables every mode button, fades a curtain to black and loads the game
 * scene, keeping the same GameParameters object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LandingTests : Play {

    /// <summary>
    /// Colours of the three nav dots, in panel order.
    /// </summary>
    static Color[] Dots () {
        return Enumerable.Range (0, 3).Select (i => Find<Image> ("NavDot" + i).color).ToArray ();
    }

    /// <summary>
    /// World x of each panel; the centred one is at 0.
    /// </summary>
    static float[] PanelsX () {
        return new[] { "ThreeMinuteSpreePanel", "EightMinuteSpreePanel", "BrewLikeAProPanel" }.Select (p => GameObject.Find (p).transform.position.x).ToArray ();
    }

    [Fact]
    public void GoLeftAndGoRightBrowseThePanelsAndStopAtTheEnds () {
        // GoLeft on the first panel changes nothing and leaves the button disabled.
        Do ("wait 1", "click GoLeft", "wait 1");
        Assert.False (Find<Button> ("GoLeft").interactable);
        Assert.Equal (new[] { Color.white, Color.gray, Color.gray }, Dots ());
        Assert.Equal (0f, PanelsX ()[0], 0);

        Do ("click GoRight", "wait 1");
        Assert.Equal (new[] { Color.gray, Color.white, Color.gray }, Dots ());
        Assert.Equal (new[] { -Scenes.Width, 0f, Scenes.Width }, PanelsX (), (a, b) => System.Math.Abs (a - b) < 1f);
        Assert.True (Find<Button> ("GoLeft").interactable);

        // Two GoRight clicks with no wait between still reach the last panel.
        Do ("click GoRight", "click GoRight", "wait 1");
        Assert.Equal (new[] { Color.gray, Color.gray, Color.white }, Dots ());
        Assert.Equal (0f, PanelsX ()[2], 0);
        Assert.False (Find<Button> ("GoRight").interactable);

        // Dots and buttons update at once; only the panels need time to slide.
        Do ("click GoLeft", "click GoLeft");
        Assert.Equal (new[] { Color.white, Color.gray, Color.gray }, Dots ());
        Assert.False (Find<Button> ("GoLeft").interactable);
    }

    [Fact]
    public void EscapeQuits () {
        Do ("key Escape");
        Assert.True (Application.hasQuit);
    }

    [Fact]
    public void AModeButtonKeepsTheModeDisablesTheButtonsAndLoadsTheGame () {
        Do ("wait 2", "click GoRight", "wait 1", "click EightMinuteSpreeBtn");
        GameParameters kept = GameParameters.Instance;
        Assert.Equal (GameParameters.GameMode.EIGHTMIN, kept.gameMode);
        Assert.All (new[] { "ThreeMinuteSpreeBtn", "EightMinuteSpreeBtn", "BrewLikeAProBtn" }, b => Assert.False (Find<Button> (b).interactable));

        // At 1.5 s the curtain is fully black, and the scene changes within the next 0.1 s.
        Do ("wait 1.5");
        Assert.Equal (Color.black, Find<Image> ("Curtain").color);
        Do ("wait 0.1");
        Assert.Equal ("GameScene", Scene);
        Assert.Same (kept, GameObject.Find ("GameParam").GetComponent<GameParameters> ());
    }
}
