/*
 * Runs a timed session of coffee orders. Awake sets the session length from the game mode, and
 * Start lays out the scene, fades in the curtain and music, and shows the first order. Each frame,
 * Update counts down and moves between ORDER and RESPONSE: EvaluateAndServeOrder records a result,
 * Update shows a customer reply, and after responseTimeLimit it shows a new order and resets the
 * order UI. Once the timer passes -1.5 s, a fade-out copies the tallies into GameParameters and
 * loads "ResultsScene". An object named "GameParam" carrying GameParameters must exist before
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public enum DialogStatus { ORDER, RESPONSE, TRAINING };
    /// <summary>
    /// MAKING means no serve is waiting. Update handles a GOOD or BAD result once and then sets it
    /// back to MAKING.
    /// </summary>
    public enum ServedOrderResult { MAKING, GOOD, BAD };

    public OrderOptionButtonsManager orderOptionButtonsManager;

    public Button[] sizeButtons;

    public GameObject sizeSelectionPrompt;
    public GameObject countertop;

    public Image orderProgress;
    public Image orderCorner;
    public Image orderIcon;
    public Text orderText;
    public Text orderTimer;

    public Sprite neutralFace;
    public Sprite happyFace;
    public Sprite angryFace;

    private AudioSource audioSource;
    public AudioClip alertSound;

    public Image curtain;
    private AsyncOperation ao;
    /// <summary>
    /// Makes the fade-out start only once, and stops the response countdown once the session is
    /// over.
    /// </summary>
    private bool sessionHasEnded = false;
    /// <summary>
    /// The alert plays only once. A BREWPRO mistake sets this to skip the alert.
    /// </summary>
    private bool hasPlayedEndSound = false;

    private GameParameters gameParam;

    private int numOfPerfectCupsServed = 0;
    private int numOfCoffeeServed = 0;
    private int numOfMistakesMade = 0;

    public DialogStatus currentStatus;
    private float cupServeTimeElapsed = 0.0f;

    /// <summary>
    /// These defaults are overwritten in Awake for three of the modes. The countdown starts at
    /// limit plus delay, so THREEMIN begins at 180 + 2 = 182 s.
    /// </summary>
    float orderTimeLimit = 10f;
    float orderTimeDelay = 2f;
    float orderTimeLeft = 2f + 10f;

    float responseTimeLimit = 2.5f;
    float responseTimeLeft = 2.5f;

    Vector3 orderProgressStartPos;
    Vector3 orderProgressEndPos;

    string theResponse;
    string theOrder;

    Order currentOrder;

    ServedOrderResult servedOrderResult;
    bool[] orderCheckResult = new bool[7];

    float screenWidth;
    float screenHeight;

    // Use this for initialization
    void Awake () {
        curtain.color = Color.black;
        gameParam = GameObject.Find ("GameParam").GetComponent<GameParameters> ();
        // NONE matches no case and keeps the 10 s default.
        switch (gameParam.gameMode) {
            case GameParameters.GameMode.THREEMIN:
                orderTimeLimit = 180f;
                break;
            case GameParameters.GameMode.EIGHTMIN:
                orderTimeLimit = 480f;
                break;
            case GameParameters.GameMode.BREWPRO:
                orderTimeLimit = 999f;
                break;
        }
        // Clears serving times left over from an earlier session, because the holder persists
        // across scenes.
        gameParam.servingTimes.Clear ();
        orderTimeLeft = orderTimeLimit + orderTimeDelay;
    }

    void Start() {
        // The orthographic size is half the view height. A size of 5 and an aspect of 16/9 give a
        // height of 10 and a width of about 17.78 world units.
        screenHeight = Camera.main.orthographicSize * 2.0f;
        screenWidth = screenHeight * Camera.main.aspect;
        positionGameObjects ();
        
        audioSource = GetComponent<AudioSource> ();
        StartCoroutine (AnimateMusicFadeIn (1.5f));
        StartCoroutine (AnimateFadeIn (1.5f));

        currentOrder = new Order ();
        theOrder = currentOrder.GenerateOrder ();
        orderText.text = GenerateFancyOrder (theOrder);
	}
	
	// Update is called once per frame
	void Update () {
        
        // BREWPRO has no countdown, and the timer text shows the perfect-cup count instead. Its
        // session ends only when a mistake forces orderTimeLeft to -10.
        if (gameParam.gameMode != GameParameters.GameMode.BREWPRO) {
            orderTimeLeft -= Time.deltaTime;
            // The display is clamped at 0 while orderTimeLeft keeps going negative. The int cast
            // truncates, so 3.7 shows as "3s".
            orderTimer.text = ((orderTimeLeft > 0f) ? (int)orderTimeLeft : 0).ToString () + "s";
        } else {
            orderTimer.text = numOfPerfectCupsServed.ToString ();
        }

        cupServeTimeElapsed += Time.deltaTime;

        if (orderTimeLeft <= 1f && hasPlayedEndSound == false) {
            hasPlayedEndSound = true;
            audioSource.PlayOneShot (alertSound);
        }

        // The session ends at -1.5 s, so "0s" stays on screen briefly before the fade-out, which
        // itself waits another 2 s.
        if (orderTimeLeft <= -1.5f && !sessionHasEnded) {
            sessionHasEnded = true;
            StartCoroutine (AnimateFadeOut (2f));
        }

        // The reply countdown runs only in RESPONSE and freezes after the session ends, so no new
        // order appears during the fade-out.
        if (currentStatus == DialogStatus.RESPONSE && !sessionHasEnded) {
            responseTimeLeft -= Time.deltaTime;
        } 

        // Turns a pending serve result into a customer reply: a random line from the matching
        // list, plus a green happy or red angry face.
        if (currentStatus == DialogStatus.ORDER) {
            if (servedOrderResult != ServedOrderResult.MAKING) {
                if (servedOrderResult == ServedOrderResult.GOOD) {
                    theResponse = Responses.Positive[Random.Range (0, Responses.Positive.Length)];
                    orderIcon.color = new Color (0f, 0.49019608f, 0.1882353f);
                    orderIcon.sprite = happyFace;
                } else { // servedOrderResult == BAD
                    theResponse = Responses.WrongCoffee[Random.Range (0, Responses.WrongCoffee.Length)];
                    orderIcon.color = new Color (.5882353f, 0f, 0f);
                    orderIcon.sprite = angryFace;
                }
                orderText.color = Color.blue;
                StartCoroutine (AnimateOrderTextFadeIn (1f));
                orderText.text = theResponse;
                currentStatus = DialogStatus.RESPONSE;
                // Setting the result back to MAKING makes sure one serve produces only one reply.
                servedOrderResult = ServedOrderResult.MAKING;
            }
        }

        // When the reply time runs out, a new order is shown and the timer is refilled. ResetOrder
        // then brings back the size prompt and restarts the serve stopwatch, so a serving time
        // counts from when its order appears.
        if (responseTimeLeft <= 0 && currentStatus == DialogStatus.RESPONSE) {
            responseTimeLeft = responseTimeLimit;
            orderIcon.color = Color.black;
            orderIcon.sprite = neutralFace;
            theOrder = currentOrder.GenerateOrder ();
            orderText.color = Color.black;
            StartCoroutine (AnimateOrderTextFadeIn (1f));
            orderText.text = GenerateFancyOrder (theOrder);
            currentStatus = DialogStatus.ORDER;
            ResetOrder ();
        }

    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so r is 0 to 3 and the default
    /// case is never reached. With r = 2 the result is "One " + o + ", please.".
    /// </summary>
    string GenerateFancyOrder (string o) {
        int r = Random.Range (0, 4);
        string result = o + ".";
        switch (r) {
        case 0:
                result = "Make me a " + o + ".";
            break;
        case 1:
                result = "I'll have a " + o + ".";
            break;
        case 2:
                result = "One " + o + ", please.";
            break;
        case 3:
                result = "Can I have a " + o +"?";
            break;
        default:
            break;
        }
        return result;
    }

    /// <summary>
    /// Every call counts one coffee served. A correct cup also records how long it took. A wrong
    /// cup adds one mistake for each false entry that CheckOrder leaves in orderCheckResult.
    /// </summary>
    public void EvaluateAndServeOrder (string selectedSize) {
        numOfCoffeeServed++;
        if (currentOrder.CheckOrder (selectedSize, orderOptionButtonsManager.GetCurrentOrder (), orderCheckResult)) {
            servedOrderResult = ServedOrderResult.GOOD;
            numOfPerfectCupsServed++;
            gameParam.servingTimes.Add (cupServeTimeElapsed);
        } else {
            servedOrderResult = ServedOrderResult.BAD;
            for (int i = 0; i < orderCheckResult.Length; i++) {
                if (orderCheckResult[i] == false) {
                    numOfMistakesMade += 1;
                }
            }
            // In BREWPRO one wrong cup ends the session. It sets orderTimeLeft to -10, which is
            // past the -1.5 threshold Update checks, and marks the alert as already played.
            if (gameParam.gameMode == GameParameters.GameMode.BREWPRO) {
                hasPlayedEndSound = true;
                orderTimeLeft = -10f;
            }
        }
    }

    /// <summary>
    /// Showing the size prompt again blocks both button managers until a size is chosen. The size
    /// buttons also go back to black text on a white background.
    /// </summary>
    private void ResetOrder () {
        sizeSelectionPrompt.SetActive (true);
        orderOptionButtonsManager.ClearOrder ();
        for (int i=0; i<sizeButtons.Length; i++) {
            sizeButtons [i].transform.Find ("Text").GetComponent<Text> ().color = Color.black;
            sizeButtons [i].GetComponent<Image> ().color = Color.white;
        }
        cupServeTimeElapsed = 0;
    }

    void positionGameObjects () {

        // Places objects as fractions of the screen height. With a height of 10, the prompt sits
        // at y = -3 and the countertop at y = -4, and the countertop is scaled to the full width
        // and 20% of the height.
        sizeSelectionPrompt.transform.position = new Vector3 (0f, -screenHeight * .3f, 0f);
        countertop.transform.position = new Vector3 (0f, -screenHeight * .4f, 0f);
        
        countertop.transform.localScale = new Vector3 (screenWidth, screenHeight * 0.2f, 1f);

        orderProgressStartPos = orderProgress.transform.position;
        orderProgressEndPos = new Vector3 (-screenWidth/2, orderProgressStartPos.y, orderProgressStartPos.z);
    }

    /// <summary>
    /// The RGB comes from orderText's color at the moment the coroutine starts, so callers set the
    /// color first. Only alpha goes from 0 to 1.
    /// </summary>
    IEnumerator AnimateOrderTextFadeIn (float duration) {

        float elapsedTime = 0.0f;
        Color tColor = orderText.color;

        while (elapsedTime < duration) {
            elapsedTime += Time.deltaTime;
            tColor.a = Mathf.Lerp (0f, 1f, elapsedTime / duration);
            orderText.color = tColor;
            yield return null;
        }
    }

    /// <summary>
    /// Raises the curtain: Awake made it opaque black, and here its alpha goes from 1 to 0.
    /// </summary>
    IEnumerator AnimateFadeIn (float duration) {
        float elapsedTime = 0.0f;
        Color c = curtain.color;

        while (elapsedTime <= duration) {
            elapsedTime += Time.deltaTime;
            c.a = Mathf.Lerp (1f, 0f, elapsedTime / duration);
            curtain.color = c;
            yield return null;
        }

    }

    /// <summary>
    /// Holds for a fixed 2 s whatever the duration, then makes the curtain opaque over the
    /// duration. Only after that does it copy the counters and load the results scene.
    /// </summary>
    IEnumerator AnimateFadeOut (float duration) {
        float elapsedTime = 0.0f;
        Color c = curtain.color;

        while (elapsedTime <= 2f) {
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        elapsedTime = 0.0f;

        while (elapsedTime <= duration) {
            elapsedTime += Time.deltaTime;
            c.a = Mathf.Lerp (0f, 1f, elapsedTime / duration);
            curtain.color = c;
            yield return null;
        }

        GameParameters gp = GameObject.Find ("GameParam").GetComponent<GameParameters> ();
        gp.NumOfCoffeeServed = numOfCoffeeServed;
        gp.NumOfPerfectCupsServed = numOfPerfectCupsServed;
        gp.NumOfMistakesMade = numOfMistakesMade;

        ao = SceneManager.LoadSceneAsync ("ResultsScene");
    }

    /// <summary>
    /// Raises the volume linearly. The last assignment sets exactly 1, because the loop can exit
    /// with a final value below 1.
    /// </summary>
    IEnumerator AnimateMusicFadeIn (float duration) {
        float elapsedTime = 0.0f;

        while (elapsedTime <= duration) {
            audioSource.volume = elapsedTime / duration;
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        audioSource.volume = 1f;
    }

}
