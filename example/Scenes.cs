/*
 * Register maps each scene name to a builder and puts the four cup objects into Resources.
 * SceneManager runs a builder when its scene loads, and the engine stub then wakes what the
 * builder made. Each builder creates objects through Ui, Img, Label and Btn, which place a
 * RectTransform at a pixel offset and tie a Button's click to a script handler. It then stores
 * those objects in the scripts' public fields. Sizes, Options and Codes line up by index with the
 * buttons and lists built from them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes that the scripts load by name, built in code with just the objects, components
/// and wiring that the scripts read; positions are screen pixels from the centre. Art and sounds are
/// blank placeholders that carry a name only.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Screen width in pixels. Host.OnScreen halves it, and the landing panels are spaced by it so
    /// that only the first is within the screen.
    /// </summary>
    public const float Width = 1080f;

    /// <summary>
    /// Each name is also the Resources path the cup is registered under.
    /// </summary>
    public static readonly string[] Cups = { "SmallCup", "MediumCup", "LargeCup", "XLargeCup" };
    public static readonly string[] Sizes = { "SmallOption", "MediumOption", "LargeOption", "XLargeOption" };
    /// <summary>
    /// Option i gets a scroll list built from Codes[i], so Options and Codes must keep the same
    /// length and order.
    /// </summary>
    public static readonly string[] Options = { "DecafOption", "ShotsOption", "SyrupOption", "MilkOption", "CustomOption", "DrinkOption" };
    public static readonly string[][] Codes = { Order.DecafMap, Order.ShotsMap, Order.SyrupMap, Order.MilkMap, Order.CustomMap, Order.DrinkMap };

    /// <summary>Registers the scenes and the cups that CupsResourcesManager takes from Resources.</summary>
    public static void Register () {
        // Only the builder is stored; it runs when SceneManager loads that scene, once per load.
        SceneManager.AddScene ("LandingScene", Landing);
        SceneManager.AddScene ("GameScene", Game);
        SceneManager.AddScene ("ResultsScene", Results);
        foreach (string name in Cups) {
            GameObject cup = new GameObject (name);
            Animator animator = cup.AddComponent<Animator> ();
            // When isSelected is set true, every script on the cup receives PlayLandingSound in
            // the next frame; isServed sends its four methods in the order given.
            animator.AddEvents ("isSelected", "PlayLandingSound");
            animator.AddEvents ("isServed", "PlaySleevingSound", "PlayCappingSound", "PlayPouringSound", "PlayEjectAnimation");
            cup.AddComponent<AudioSource> ();
            CupActionManager actions = cup.AddComponent<CupActionManager> ();
            actions.landingSound = Asset<AudioClip> ("CupLanding");
            actions.sleevingSound = Asset<AudioClip> ("CupSleeving");
            actions.cappingSound = Asset<AudioClip> ("CupCapping");
            actions.ejectingSound = Asset<AudioClip> ("CupEjecting");
            actions.pouringSound = Asset<AudioClip> ("CupPouring");
            // Resources.Add also removes the cup from the engine's live objects, so it is neither
            // shown, destroyed by a scene load nor woken.
            Resources.Add (name, cup);
        }
    }

    static void Landing () {
        new GameObject ("GameParam").AddComponent<GameParameters> ();
        MainCamera ();
        PanelManager panels = WithSound<PanelManager> ("PanelManager");
        panels.leftBtnSound = Asset<AudioClip> ("Left");
        panels.rightBtnSound = Asset<AudioClip> ("Right");
        panels.gameModeSelectionSound = Asset<AudioClip> ("ModeSelected");

        string[] modes = { "ThreeMinuteSpreeBtn", "EightMinuteSpreeBtn", "BrewLikeAProBtn" };
        panels.panels = new GameObject[modes.Length];
        panels.navDots = new GameObject[modes.Length];
        GameObject[] modeButtons = new GameObject[modes.Length];
        for (int i = 0; i < modes.Length; i++) {
            // Panel i sits at x = i * 1080 (0, 1080, 2160), so at the start only the first panel
            // is on screen.
            panels.panels[i] = Ui (modes[i].Replace ("Btn", "Panel"), null, i * Width, 0);
            modeButtons[i] = Btn (modes[i], panels.OnGameMoveSelectionButtonClick, panels.panels[i].transform, 0, 0).gameObject;
            // The dots sit at x -60, 0 and 60; the first starts white and the others gray.
            panels.navDots[i] = Img ("NavDot" + i, null, (i - 1) * 60, -800, i == 0 ? Color.white : Color.gray).gameObject;
        }
        panels.tmsBtn = modeButtons[0];
        panels.emsBtn = modeButtons[1];
        panels.blpBtn = modeButtons[2];
        panels.leftBtn = Btn ("GoLeft", panels.OnNavButtonClick, null, -450, -800).gameObject;
        // Starts disabled because the first panel is the one shown.
        panels.leftBtn.GetComponent<Button> ().interactable = false;
        panels.rightBtn = Btn ("GoRight", panels.OnNavButtonClick, null, 450, -800).gameObject;
        panels.loadingText = Label ("LoadingText", "Getting ready to brew...", null, 0, 0);
        // Alpha 0 keeps the text out of Host.Screen until a script raises it.
        panels.loadingText.color = new Color (1f, 1f, 1f, 0f);
        // Created after everything else in the scene, as opaque black.
        panels.curtain = Img ("Curtain", null, 0, 0, Color.black);
    }

    static void Game () {
        // First, so that the cups exist when the managers look them up in Awake.
        new GameObject ("CupsResources").AddComponent<CupsResourcesManager> ();
        MainCamera ();
        GameManager game = WithSound<GameManager> ("GameManager");

        OrderOptionButtonsManager orderOptions = WithSound<OrderOptionButtonsManager> ("OrderOptionButtons");
        orderOptions.optionClickValidSound = Asset<AudioClip> ("OptionValid");
        orderOptions.optionClickInvalidSound = Asset<AudioClip> ("OptionInvalid");
        SizeOptionButtonsManager sizes = new GameObject ("SizeOptionButtons").AddComponent<SizeOptionButtonsManager> ();
        ActionButtonsManager actions = WithSound<ActionButtonsManager> ("ActionButtons");
        actions.menuOpenSound = Asset<AudioClip> ("MenuOpen");
        actions.menuCloseSound = Asset<AudioClip> ("MenuClose");
        GameObject optionObject = new GameObject ("OptionButtons");
        OptionButtonsManager options = optionObject.AddComponent<OptionButtonsManager> ();
        // The TouchManager gets the GameObject that carries OptionButtonsManager, not the
        // component itself.
        new GameObject ("TouchManager").AddComponent<TouchManager> ().optionButtonsManager = optionObject;

        GameObject prompt = Label ("SizeSelectionPrompt", "Choose a cup size", null, 0, 0).gameObject;
        // The Rigidbody2D gives the scripts a velocity to set on the prompt; the stub only keeps
        // the value and moves nothing.
        prompt.AddComponent<Rigidbody2D> ();
        Button[] sizeButtons = new Button[Sizes.Length];
        string[] sizeTexts = { "S", "M", "L", "XL" };
        for (int i = 0; i < Sizes.Length; i++) {
            // The size button's x is (i - 1.5) * 270, giving -405, -135, 135 and 405. A click goes
            // to the size manager first, then to the action manager.
            sizeButtons[i] = Btn (Sizes[i], b => { sizes.handleSizeOptionClick (b); actions.SetSizeClick (b); }, null, (i - 1.5f) * 270, -300);
            Label ("Text", sizeTexts[i], sizeButtons[i].transform, 0, 0);
        }

        RectTransform top = Ui ("TopOptionRow", null, 0, -500).GetComponent<RectTransform> ();
        RectTransform bottom = Ui ("BottomOptionRow", null, 0, -650).GetComponent<RectTransform> ();
        GameObject picker = Ui ("OptionSelection", null, 0, -800);
        picker.AddComponent<ScrollRect> ();
        // While the picker is inactive, Button.Click ignores every list button under it.
        picker.SetActive (false);
        Button[] optionButtons = new Button[Options.Length];
        options.optionScrolls = new GameObject[Options.Length];
        options.optionScrollCtrs = new OptionScrollController[Options.Length];
        for (int i = 0; i < Options.Length; i++) {
            // The first three options go in the top row and the rest in the bottom row, at x (i %
            // 3 - 1) * 360, giving -360, 0 and 360. A click goes to OptionButtonsManager first,
            // then to OrderOptionButtonsManager.
            optionButtons[i] = Btn (Options[i], b => { options.HandleOptionClick (b); orderOptions.SetTriggerClick (b); }, i < 3 ? top : bottom, (i % 3 - 1) * 360, 0);
            // Starts empty, so Host.Screen shows no text on the option button until a script fills
            // it.
            Label ("Text", string.Empty, optionButtons[i].transform, 0, 0);
            GameObject list = Ui (Options[i] + "Scroll", picker.transform, 0, 0);
            list.SetActive (false);
            OptionScrollController scroll = list.AddComponent<OptionScrollController> ();
            scroll.optionScroll = list.GetComponent<RectTransform> ();
            // Every list compares itself against the same centre, the picker's rect.
            scroll.centreToCompare = picker.GetComponent<RectTransform> ();
            scroll.smoothTime = 0.1f;
            // Entry 0 of each map gets no button, so a map of n entries gives n - 1 buttons at x
            // 0, 200, 400 and so on. Each button is named by its entry and also labelled with it.
            scroll.buttons = new Button[Codes[i].Length - 1];
            for (int j = 1; j < Codes[i].Length; j++) {
                scroll.buttons[j - 1] = Btn (Codes[i][j], orderOptions.HandleOptionClick, list.transform, (j - 1) * 200, 0);
                Label ("Text", Codes[i][j], scroll.buttons[j - 1].transform, 0, 0);
            }
            options.optionScrolls[i] = list;
            options.optionScrollCtrs[i] = scroll;
        }
        options.topOptionRow = top.gameObject;
        options.bottomOptionRow = bottom.gameObject;
        options.optionSelection = picker;
        options.sizeSelectionPrompt = prompt;
        orderOptions.orderButtons = optionButtons;

        Btn ("MenuBtn", actions.HandleActionClick, null, -450, 850);
        Btn ("ServeBtn", actions.HandleActionClick, null, 400, 0);
        // Its centre at x -540 puts the menu outside Host.OnScreen's bound until a script moves
        // it.
        GameObject menu = Img ("Menu", null, -Width / 2, 0, Color.white).gameObject;
        Btn ("MenuCloseBtn", actions.HandleActionClick, menu.transform, -100, 850);
        actions.gameManager = game;
        actions.sizeSelectionPrompt = prompt;
        actions.menu = menu;

        sizes.gameManager = game;
        sizes.sizeSelectionPrompt = prompt;
        sizes.orderOptionButtonsManager = orderOptions;
        sizes.sizeButtons = sizeButtons;

        game.orderOptionButtonsManager = orderOptions;
        game.sizeButtons = sizeButtons;
        game.sizeSelectionPrompt = prompt;
        game.countertop = Ui ("Countertop", null, 0, 0);
        game.orderProgress = Img ("OrderProgress", null, 0, 600, Color.white);
        game.orderCorner = Img ("OrderCorner", null, -400, 600, Color.white);
        game.neutralFace = Asset<Sprite> ("NeutralFace");
        game.happyFace = Asset<Sprite> ("HappyFace");
        game.angryFace = Asset<Sprite> ("AngryFace");
        game.orderIcon = Img ("OrderIcon", null, -400, 700, Color.black);
        // The icon starts with the neutral face as its sprite.
        game.orderIcon.sprite = game.neutralFace;
        game.orderText = Label ("OrderText", string.Empty, null, 0, 600);
        game.orderTimer = Label ("OrderTimer", string.Empty, null, 400, 850);
        game.alertSound = Asset<AudioClip> ("Alert");
        game.curtain = Img ("Curtain", null, 0, 0, Color.black);
    }

    static void Results () {
        MainCamera ();
        ResultsManager results = WithSound<ResultsManager> ("ResultsManager");
        results.goToMenuBtnSound = Asset<AudioClip> ("GoToMenu");
        results.playAgainBtnSound = Asset<AudioClip> ("PlayAgain");

        results.sm = Label ("Title", string.Empty, null, 0, 700);
        // The seven label and value pairs are rows from y 500 down to -100 in steps of 100, with
        // labels at x -200 and values at x 300. The fields below take them in the order of names.
        Text[] labels = new Text[7];
        Text[] values = new Text[7];
        string[] names = { "CupsServed", "PerfectCups", "Mistakes", "QuickestCup", "SlowestCup", "AverageCup", "BaristaLevel" };
        string[] texts = { "Cups served", "Perfect cups", "Mistakes made", "Quickest perfect cup", "Slowest perfect cup", "Average perfect cup", "Barista level" };
        for (int i = 0; i < names.Length; i++) {
            labels[i] = Label (names[i], texts[i], null, -200, 500 - i * 100);
            values[i] = Label (names[i] + "Value", string.Empty, null, 300, 500 - i * 100);
        }
        results.tcs = labels[0];
        results.pcs = labels[1];
        results.mm = labels[2];
        results.qcsi = labels[3];
        results.scsi = labels[4];
        results.acsi = labels[5];
        results.bl = labels[6];
        results.tcsValue = values[0];
        results.pcsValue = values[1];
        results.mmValue = values[2];
        results.qcsiValue = values[3];
        results.scsiValue = values[4];
        results.acsiValue = values[5];
        results.blValue = values[6];

        results.gtmBtn = Btn ("GoToMenu", results.OnNavButtonClick, null, -270, -700).gameObject;
        results.paBtn = Btn ("PlayAgain", results.OnNavButtonClick, null, 270, -700).gameObject;
        results.loadingText = Label ("LoadingText", string.Empty, null, 0, 0);
        // Fully transparent, unlike the opaque curtains of the other two scenes, so Host.Screen
        // leaves it out.
        results.curtain = Img ("Curtain", null, 0, 0, new Color (0f, 0f, 0f, 0f));
    }

    static void MainCamera () {
        Camera camera = new GameObject ("Main Camera").AddComponent<Camera> ();
        // This runs in the builder, not in a component's constructor, so the stub allows the read.
        // With a height of 1920 the size is 960 and the aspect 1080 / 1920 = 0.5625.
        camera.orthographicSize = Screen.height / 2f;
        camera.aspect = Width / Screen.height;
    }

    /// <summary>An object with a sound source and the script that plays on it.</summary>
    static T WithSound<T> (string name) where T : MonoBehaviour, new () {
        GameObject o = new GameObject (name);
        // Each script made here has an AudioSource on its own object.
        o.AddComponent<AudioSource> ();
        return o.AddComponent<T> ();
    }

    static T Asset<T> (string name) where T : UnityEngine.Object, new () {
        // The asset carries only its name, which Host.Screen prints in angle brackets for sprites.
        return new T { name = name };
    }

    static GameObject Ui (string name, Transform parent, float x, float y) {
        GameObject o = new GameObject (name);
        RectTransform rect = o.AddComponent<RectTransform> ();
        // A null parent makes the object a root, so Host's path is just its name.
        rect.parent = parent;
        rect.anchoredPosition = new Vector2 (x, y);
        return o;
    }

    static Image Img (string name, Transform parent, float x, float y, Color color) {
        Image image = Ui (name, parent, x, y).AddComponent<Image> ();
        image.color = color;
        return image;
    }

    static Text Label (string name, string text, Transform parent, float x, float y) {
        Text label = Ui (name, parent, x, y).AddComponent<Text> ();
        label.text = text;
        return label;
    }

    static Button Btn (string name, Action<Button> click, Transform parent, float x, float y) {
        Button button = Img (name, parent, x, y, Color.white).gameObject.AddComponent<Button> ();
        // The handler gets the clicked button, so one handler can serve many buttons and tell them
        // apart.
        button.onClick += () => click (button);
        return button;
    }
}
