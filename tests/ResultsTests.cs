/*
 * Checks the results scene fed straight from GameParameters. Results writes the mode, counts and
 * serving times into the singleton, loads ResultsScene and returns its eight value texts in a
 * fixed order, title first and barista level last. The cases cover the title per mode, times shown
 * to one decimal or as "--", the rank letter and its colour, the PlayAgain and GoToMenu buttons,
 * and that the GameParameters and CupsResourcesManager objects outlive scene loads with no extra
 * copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : Play {

    /// <summary>Loads the results of a session with these totals, as GameManager hands them on.</summary>
    static Text[] Results (GameParameters.GameMode mode, int served, int perfect, int mistakes, params float[] times) {
        GameParameters totals = GameParameters.Instance;
        totals.gameMode = mode;
        totals.NumOfCoffeeServed = served;
        totals.NumOfPerfectCupsServed = perfect;
        totals.NumOfMistakesMade = mistakes;
        // Clearing first keeps times from an earlier call in the same test from adding up.
        totals.servingTimes.Clear ();
        totals.servingTimes.AddRange (times);
        SceneManager.LoadSceneAsync ("ResultsScene");
        // "wait 0" lets the asynchronous load finish before the texts are looked up.
        Do ("wait 0");
        return new[] { "Title", "CupsServedValue", "PerfectCupsValue", "MistakesValue", "QuickestCupValue", "SlowestCupValue", "AverageCupValue", "BaristaLevelValue" }.Select (Find<Text>).ToArray ();
    }

    static string[] Texts (Text[] texts) {
        return texts.Select (t => t.text).ToArray ();
    }

    [Fact]
    public void TheResultsShowTheTotalsTheTimesAndTheRank () {
        Text[] results = Results (GameParameters.GameMode.THREEMIN, 9, 8, 1, 12f, 4f, 8f);
        // 8 * 10 + 1 * 5 - 1 * 2 + 10 for an average of 15 s or less = 93.
        Assert.Equal (new[] { "3-Minute Spree Results", "9", "8", "1", "4.0s", "12.0s", "8.0s", "A" }, Texts (results));
        // A rank of A is drawn in black.
        Assert.Equal (Color.black, results[7].color);
    }

    [Fact]
    public void TheRankNeedsAServeAndAQuickAverageForSAndShowsFInRed () {
        // 19 perfect cups and one mistake at exactly a 15 s average rank S, drawn in (1, 0.84,
        // 0.35).
        Text[] best = Results (GameParameters.GameMode.BREWPRO, 20, 19, 1, Enumerable.Repeat (15f, 19).ToArray ());
        Assert.Equal ("Brew like a Pro Results", best[0].text);
        Assert.Equal ("S", best[7].text);
        Assert.Equal (new Color (1f, 0.84f, 0.35f), best[7].color);

        // Just over 15 s loses the 10-point bonus: 19 * 10 = 190 ranks A+, not S.
        Assert.Equal ("A+", Results (GameParameters.GameMode.BREWPRO, 19, 19, 0, Enumerable.Repeat (15.1f, 19).ToArray ())[7].text);

        // 30 cups each with one mistake: 30 * 5 - 30 * 2 + 10 = 100, but no perfect cup was served.
        Text[] noServe = Results (GameParameters.GameMode.THREEMIN, 30, 0, 30);
        // With no times all three show "--"; 100 points ranks A+, as S also needs a perfect cup.
        Assert.Equal (new[] { "--", "--", "--", "A+" }, Texts (noServe).Skip (4));

        // 7 perfect cups at a 20 s average give 70 points, ranked F and drawn in (0.59, 0, 0).
        Text[] worst = Results (GameParameters.GameMode.EIGHTMIN, 7, 7, 0, 20f);
        Assert.Equal (new[] { "8-Minute Spree Results", "F" }, new[] { worst[0].text, worst[7].text });
        Assert.Equal (new Color (0.59f, 0f, 0f), worst[7].color);
    }

    [Fact]
    public void GoToMenuAndPlayAgainLeaveTheResults () {
        Results (GameParameters.GameMode.EIGHTMIN, 0, 0, 0);
        // Both buttons are disabled right after the click.
        Do ("click PlayAgain");
        Assert.False (Find<Button> ("PlayAgain").interactable);
        Assert.False (Find<Button> ("GoToMenu").interactable);
        Do ("wait 1.6");
        Assert.Equal ("GameScene", Scene);
        Assert.Equal (GameParameters.GameMode.EIGHTMIN, GameParameters.Instance.gameMode);
        // Play again restarts the same mode: eight minutes shows 481s at the start.
        Assert.Equal ("481s", Find<Text> ("OrderTimer").text);

        Results (GameParameters.GameMode.EIGHTMIN, 0, 0, 0);
        Do ("click GoToMenu");
        Assert.False (Find<Button> ("PlayAgain").interactable);
        Do ("wait 1.6");
        Assert.Equal ("LandingScene", Scene);
        // The landing scene's mode buttons are usable again.
        Assert.True (Find<Button> ("ThreeMinuteSpreeBtn").interactable);
    }

    [Fact]
    public void GameParamAndTheCupsSurviveReloadsAndTheirCopiesDestroyThemselves () {
        GameParameters param = GameParameters.Instance;
        StartSession ("ThreeMinuteSpreeBtn");
        CupsResourcesManager cups = CupsResourcesManager.Instance;
        GameObject[] cupObjects = { cups.SmallCup, cups.MediumCup, cups.LargeCup, cups.XLargeCup };
        // The cups keep their object names, which match Scenes.Cups.
        Assert.Equal (Scenes.Cups, cupObjects.Select (c => c.name));

        Results (GameParameters.GameMode.THREEMIN, 0, 0, 0);
        Do ("click PlayAgain", "wait 1.6");
        Assert.Equal ("GameScene", Scene);
        // After GameScene reloads there is one CupsResourcesManager, the first, still holding the
        // same four cups.
        Assert.Same (cups, Object.FindObjectsOfType<CupsResourcesManager> ().Single ());
        Assert.Equal (cupObjects, new[] { cups.SmallCup, cups.MediumCup, cups.LargeCup, cups.XLargeCup });
        Do ("click SmallOption");
        // The cup shown on selection is that kept object.
        Assert.Same (cups.SmallCup, GameObject.Find ("SmallCup"));

        Results (GameParameters.GameMode.THREEMIN, 0, 0, 0);
        Do ("click GoToMenu", "wait 1.6");
        Assert.Equal ("LandingScene", Scene);
        // Back at the landing scene, the GameParameters from before the session is still there,
        // and the only one.
        Assert.Same (param, Object.FindObjectsOfType<GameParameters> ().Single ());
    }
}
