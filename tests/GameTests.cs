/*
 * Plays a game session through Play's typed commands and checks what the session scene shows: the
 * countdown and the spoken order, cup choice by size, the option lists and their scrolling,
 * serving and judging, the Brew like a Pro mode, the side menu and the end of a session. Each test
 * starts from the landing scene with StartSession. It then reads state back from scene objects
 * found by name, from the GameParameters and CupsResourcesManager singletons, and from the
 * captured log, where sounds appear as "sound: Name". Game time moves only on "wait" commands, so
 * the order of clicks and waits decides what each assertion sees.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {

    /// <summary>
    /// The size selection prompt held by GameManager; tests read whether it is shown and its
    /// Rigidbody2D velocity.
    /// </summary>
    static GameObject Prompt {
        get { return Find<GameManager> ("GameManager").sizeSelectionPrompt; }
    }

    /// <summary>
    /// Reads the seconds left by dropping the trailing "s" from the timer text, e.g. "178s" gives
    /// 178.
    /// </summary>
    static int Timer () {
        return int.Parse (Find<Text> ("OrderTimer").text.TrimEnd ('s'));
    }

    [Fact]
    public void ASessionCountsDownAndReadsOutTheOrder () {
        StartSession ("ThreeMinuteSpreeBtn");
        Assert.Matches (@"^\d+s$", Find<Text> ("OrderTimer").text);
        int left = Timer ();
        // Three minutes is 180 s; the range leaves room for the seconds that pass during
        // StartSession's waits and for a display that starts one above the length, as "481s" does
        // for eight minutes in ResultsTests.
        Assert.InRange (left, 176, 181);
        Do ("wait 5");
        // After "wait 5", exactly five is gone from the count, so it steps once per second of game
        // time.
        Assert.Equal (left - 5, Timer ());
        string said = Find<Text> ("OrderText").text;
        // The customer words the order with one of four patterns; Parse strips the same prefixes
        // and endings.
        Assert.Matches (@"^(Make me a .*\.|I'll have a .*\.|One .*, please\.|Can I have a .*\?)$", said);
        // Non-null codes mean every named part is in Order's lists and no slot is named twice.
        Assert.NotNull (Parse (said).codes);
    }

    [Fact]
    public void ASizeShowsOnlyItsCupAndMarksItsButtonButNotWhileTheCustomerAnswers () {
        StartSession ("ThreeMinuteSpreeBtn");
        Do ("click MediumOption");
        Assert.False (Prompt.activeSelf);
        CupsResourcesManager cups = CupsResourcesManager.Instance;
        // Only the chosen size's cup is active, in the order Small, Medium, Large, XLarge.
        Assert.Equal (new[] { false, true, false, false }, new[] { cups.SmallCup, cups.MediumCup, cups.LargeCup, cups.XLargeCup }.Select (c => c.activeSelf));
        Assert.True (cups.MediumCup.GetComponent<Animator> ().GetBool ("isSelected"));
        Assert.Contains ("sound: CupLanding", log.ToString ());
        // The chosen size button turns black with white text while the others stay white.
        Assert.Equal (Color.black, Find<Image> ("MediumOption").color);
        Assert.Equal (Color.white, GameObject.Find ("MediumOption").transform.Find ("Text").GetComponent<Text> ().color);
        Assert.Equal (Color.white, Find<Image> ("SmallOption").color);

        // After this sequence the shots slot, index 1 of the current order, must be empty, and the
        // new size's cup shows.
        Do ("click ShotsOption", "click 2", "click LargeOption");
        Assert.Equal (string.Empty, Find<OrderOptionButtonsManager> ("OrderOptionButtons").GetCurrentOrder ()[1]);
        Assert.True (cups.LargeCup.activeSelf);

        // Right after serving, the manager is in RESPONSE while the customer answers.
        Serve (true);
        Assert.Equal (GameManager.DialogStatus.RESPONSE, Find<GameManager> ("GameManager").currentStatus);
        // Picks a size whose cup is not in the scene and clicks its button; during the response
        // that click must not bring the cup up.
        int other = System.Array.FindIndex (Scenes.Cups, c => GameObject.Find (c) == null);
        Do ("click " + Scenes.Sizes[other]);
        Assert.Null (GameObject.Find (Scenes.Cups[other]));
    }

    [Fact]
    public void OptionsAndServeBeforeASizeKickThePrompt () {
        StartSession ("ThreeMinuteSpreeBtn");
        Do ("click ServeBtn", "wait 1.5");
        // Serving with no size kicks the prompt up at 5 instead: the small cup is not marked
        // served and no serving time is kept.
        Assert.Equal (5f, Prompt.GetComponent<Rigidbody2D> ().velocity.y);
        Assert.False (CupsResourcesManager.Instance.SmallCup.GetComponent<Animator> ().GetBool ("isServed"));
        Assert.Empty (GameParameters.Instance.servingTimes);

        // With the picker left open from the last order, the prompt's return shuts it at the next option.
        Serve (true);
        // Opens a list if Serve left none open, so the later click has a list to close.
        if (GameObject.Find ("OptionSelection") == null) {
            Do ("click DecafOption");
        }
        Do ("wait 2.5");
        // Zeroing the velocity means a 5 read afterwards can only come from the click that
        // follows.
        Prompt.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
        Do ("click DecafOption");
        Assert.Null (GameObject.Find ("OptionSelection"));
        Assert.Equal (5f, Prompt.GetComponent<Rigidbody2D> ().velocity.y);
    }

    [Fact]
    public void AnOptionButtonOpensSwitchesAndClosesItsList () {
        StartSession ("ThreeMinuteSpreeBtn");
        Do ("click SmallOption", "click DecafOption");
        // A list is named after its option plus "Scroll"; OrderSelection's absence is checked to
        // tell that no list is open.
        Assert.NotNull (GameObject.Find ("DecafOptionScroll"));
        Do ("click DecafOption");
        Assert.Null (GameObject.Find ("OptionSelection"));
        // Clicking another option while a list is open switches lists instead of closing.
        Do ("click ShotsOption", "click SyrupOption");
        Assert.Null (GameObject.Find ("ShotsOptionScroll"));
        Assert.NotNull (GameObject.Find ("SyrupOptionScroll"));

        // TouchManager: a fast long swipe and a tap low on the screen leave it open; a tap above 30% closes it.
        Do ("swipe 540 100 540 1500", "tap 540 500");
        Assert.NotNull (GameObject.Find ("SyrupOptionScroll"));
        Do ("tap 540 1000");
        Assert.Null (GameObject.Find ("OptionSelection"));
    }

    [Fact]
    public void AValueFillsItsSlotAndShowsOnTheOptionButton () {
        StartSession ("ThreeMinuteSpreeBtn");
        Do ("click LargeOption");
        Pick ("MilkOption", "S");
        Pick ("DrinkOption", "AL");
        // The six slots run Decaf, Shots, Syrup, Milk, Custom, Drink; only Milk (3) and Drink (5)
        // were picked.
        Assert.Equal (new[] { "", "", "", "S", "", "AL" }, Find<OrderOptionButtonsManager> ("OrderOptionButtons").GetCurrentOrder ());
        Assert.Equal ("S", GameObject.Find ("MilkOption").GetComponentInChildren<Text> ().text);
        Assert.Equal ("AL", GameObject.Find ("DrinkOption").GetComponentInChildren<Text> ().text);
    }

    [Fact]
    public void AfterADragTheListSettlesOnTheNearestValue () {
        StartSession ("ThreeMinuteSpreeBtn");
        // A drag of -730 settles at -800; a later drag of +90, to about -710, settles back at
        // -800.
        Do ("click SmallOption", "click SyrupOption", "drag SyrupOptionScroll -730", "wait 1");
        Assert.Equal (-800f, Find<RectTransform> ("SyrupOptionScroll").anchoredPosition.x, 0);
        Do ("drag SyrupOptionScroll 90", "wait 1");
        Assert.Equal (-800f, Find<RectTransform> ("SyrupOptionScroll").anchoredPosition.x, 0);
    }

    [Fact]
    public void ServingJudgesTheCupThenTheNextOrderComes () {
        StartSession ("ThreeMinuteSpreeBtn");
        Serve (true);
        // A right cup brings a happy face, a positive reply, one serving time and the four machine
        // sounds.
        Assert.Equal ("HappyFace", Find<Image> ("OrderIcon").sprite.name);
        Assert.Contains (Find<Text> ("OrderText").text, Responses.Positive);
        Assert.Single (GameParameters.Instance.servingTimes);
        Assert.All (new[] { "CupSleeving", "CupCapping", "CupPouring", "CupEjecting" }, s => Assert.Contains ("sound: " + s, log.ToString ()));

        // After the reply a new order comes: prompt shown, neutral face, every size button white
        // again.
        Do ("wait 2.5");
        Assert.True (Prompt.activeSelf);
        Assert.NotNull (Parse (Find<Text> ("OrderText").text).codes);
        Assert.Equal ("NeutralFace", Find<Image> ("OrderIcon").sprite.name);
        Assert.All (Scenes.Sizes, s => Assert.Equal (Color.white, Find<Image> (s).color));

        // A wrong cup adds no serving time, so the count stays at one.
        Serve (false);
        Assert.Equal ("AngryFace", Find<Image> ("OrderIcon").sprite.name);
        Assert.Contains (Find<Text> ("OrderText").text, Responses.WrongCoffee);
        Assert.Single (GameParameters.Instance.servingTimes);
        Do ("wait 2.5");
        // In a timed mode a wrong cup does not end the session, unlike Brew like a Pro below.
        Assert.Equal ("GameScene", Scene);
    }

    [Fact]
    public void BrewLikeAProCountsPerfectCupsAndEndsOnOneWrongCup () {
        StartSession ("BrewLikeAProBtn");
        // In this mode the timer text shows the count of perfect cups, with no "s".
        Assert.Equal ("0", Find<Text> ("OrderTimer").text);
        Serve (true);
        Assert.Equal ("1", Find<Text> ("OrderTimer").text);
        Do ("wait 2.5");
        Serve (false);
        // The wrong cup ends the session without the Alert sound, yet both cups count as served.
        Do ("wait 4.5");
        Assert.Equal ("ResultsScene", Scene);
        Assert.Equal (2, GameParameters.Instance.NumOfCoffeeServed);
        Assert.DoesNotContain ("sound: Alert", log.ToString ());
    }

    [Fact]
    public void TheMenuSlidesInAndOut () {
        StartSession ("ThreeMinuteSpreeBtn");
        Transform menu = GameObject.Find ("Menu").transform;
        Do ("click MenuBtn", "wait 1.1");
        // Open, the menu sits at the left edge, -Width/2, plus 80% of the width; closed, at the
        // left edge.
        Assert.Equal (-Scenes.Width / 2 + Scenes.Width * 0.8f, menu.position.x, 1);
        Do ("click MenuCloseBtn", "wait 1.1");
        Assert.Equal (-Scenes.Width / 2, menu.position.x, 1);
        Do ("click MenuBtn", "wait 1.1");
        // Calling CloseMenu directly must close it as the close button does.
        Find<ActionButtonsManager> ("ActionButtons").CloseMenu ();
        Do ("wait 1.1");
        Assert.Equal (-Scenes.Width / 2, menu.position.x, 1);
    }

    [Fact]
    public void TheSessionEndsWithAnAlertAndCarriesTheTotalsToTheResults () {
        StartSession ("ThreeMinuteSpreeBtn");
        Serve (true);
        Do ("wait 2.5");
        Serve (false);
        // Waits until two seconds remain; Alert must not have played yet and must play within
        // them.
        Do ("wait " + (Timer () - 2));
        Assert.DoesNotContain ("sound: Alert", log.ToString ());
        Do ("wait 2");
        Assert.Contains ("sound: Alert", log.ToString ());
        // The timer holds at 0s for over five seconds, and the results scene has loaded within
        // seven.
        Assert.Equal ("0s", Find<Text> ("OrderTimer").text);
        Do ("wait 5");
        Assert.Equal ("0s", Find<Text> ("OrderTimer").text);
        Do ("wait 2");
        Assert.Equal ("ResultsScene", Scene);
        GameParameters totals = GameParameters.Instance;
        // Two cups served, one perfect, one mistake.
        Assert.Equal (new[] { 2, 1, 1 }, new[] { totals.NumOfCoffeeServed, totals.NumOfPerfectCupsServed, totals.NumOfMistakesMade });
    }
}
