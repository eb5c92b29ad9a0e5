/*
 * Shows end-of-run statistics and a letter rank, then sends the player back to the menu or into
 * another game. Start reads the counts and serving times from the shared GameParameters object,
 * fills the labels and computes the average serving time. Only after that does it call
 * CalculateBaristaLevel, which needs the average for its time bonus and the S rank. The navigation
 * buttons fade the screen out and then load the chosen scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultsManager : MonoBehaviour {

    public GameObject gtmBtn, paBtn;
    AudioSource audioSource;

    public AudioClip goToMenuBtnSound, playAgainBtnSound;

    AsyncOperation ao = null;
    public Text loadingText;
    public Image curtain;

    public Text sm, tcs, pcs, mm, qcsi, scsi, acsi, bl;
    public Text tcsValue, pcsValue, mmValue, qcsiValue, scsiValue, acsiValue, blValue;

    float avgServingTime;

    GameParameters gameParam;

    string rank = string.Empty;

    void Awake()
    {
        // Found in Awake so it is set before Start reads it.
        gameParam = GameObject.Find("GameParam").GetComponent<GameParameters>();
    }

    void Start () {
        audioSource = GetComponent<AudioSource>();

        StartCoroutine(AnimateMusicFadeIn(1.5f));

        switch (gameParam.gameMode)
        {
            case GameParameters.GameMode.THREEMIN:
                sm.text = "3-Minute Spree Results";
                break;
            case GameParameters.GameMode.EIGHTMIN:
                sm.text = "8-Minute Spree Results";
                break;
            case GameParameters.GameMode.BREWPRO:
                sm.text = "Brew like a Pro Results";
                break;
        }

        tcsValue.text = gameParam.NumOfCoffeeServed.ToString();
        pcsValue.text = gameParam.NumOfPerfectCupsServed.ToString();
        mmValue.text = gameParam.NumOfMistakesMade.ToString();

        // Sorting ascending puts the quickest time first and the slowest last; with no recorded
        // times both labels show "--".
        gameParam.servingTimes.Sort();
        qcsiValue.text = gameParam.servingTimes.Count > 0 ? ((float)gameParam.servingTimes[0]).ToString("0.0") + "s" : "--";
        scsiValue.text = gameParam.servingTimes.Count > 0 ? ((float)gameParam.servingTimes[gameParam.servingTimes.Count - 1]).ToString("0.0") + "s" : "--";
        // The average stays 0 when no times were recorded, since the field starts at 0 and is only
        // set here; in three-minute mode that 0 still earns the time bonus.
        if (gameParam.servingTimes.Count > 0)
        {
            for (int i = 0; i < gameParam.servingTimes.Count; i++)
            {
                avgServingTime += (float)gameParam.servingTimes[i];
            }
            avgServingTime /= gameParam.servingTimes.Count;

            acsiValue.text = avgServingTime.ToString("0.0") + "s";
        }
        else
        {
            acsiValue.text = "--";
        }

        CalculateBaristaLevel();
        if (rank.Equals("S"))
        {
            blValue.color = new Color(1f, 0.84f, 0.35f);
        }
        else if (rank.Equals("F"))
        {
            blValue.color = new Color(0.59f, 0f, 0f);
        }
        else
        {
            blValue.color = Color.black;
        }
        blValue.text = rank;
	}

    /// <summary>
    /// The score depends on the mode. Three-minute mode gives 10 per perfect cup and 5 per other
    /// cup, takes 2 per mistake, and adds 10 when the average is 15 s or less, so 8 perfect of 11
    /// served, 2 mistakes and a 12 s average give 80+15-4+10 = 101. Eight-minute mode uses 5, 2.5
    /// and -2 with no time bonus, and brew-pro mode counts only 5 per perfect cup.
    /// </summary>
    void CalculateBaristaLevel()
    {
        float score = 0f;
        if (gameParam.gameMode == GameParameters.GameMode.THREEMIN)
        {
            score = gameParam.NumOfPerfectCupsServed * 10.0f;
            score += (gameParam.NumOfCoffeeServed - gameParam.NumOfPerfectCupsServed) * 5.0f;
            score -= gameParam.NumOfMistakesMade * 2.0f;
            if (avgServingTime <= 15.0f)
            {
                score += 10.0f;
            }
        }

        if (gameParam.gameMode == GameParameters.GameMode.EIGHTMIN)
        {
            score = gameParam.NumOfPerfectCupsServed * 5.0f;
            score += (gameParam.NumOfCoffeeServed - gameParam.NumOfPerfectCupsServed) * 2.5f;
            score -= gameParam.NumOfMistakesMade * 2.0f;
        }

        if (gameParam.gameMode == GameParameters.GameMode.BREWPRO)
        {
            score = gameParam.NumOfPerfectCupsServed * 5.0f;
        }
        Debug.Log("Score is: " + score);

        // The thresholds run from highest down, so the first match wins; D covers 40 up to under
        // 55, and anything below 40 is F.
        if (score >= 95f)
        {
            rank = "A+";
        }
        else if (score >= 90f)
        {
            rank = "A";
        }
        else if (score >= 85f)
        {
            rank = "A-";
        }
        else if (score >= 80f)
        {
            rank = "B+";
        }
        else if (score >= 75f)
        {
            rank = "B";
        }
        else if (score >= 70f)
        {
            rank = "B-";
        }
        else if (score >= 65f)
        {
            rank = "C+";
        }
        else if (score >= 60f)
        {
            rank = "C";
        }
        else if (score >= 55f)
        {
            rank = "C-";
        }
        else if (score >= 40f)
        {
            rank = "D";
        }
        else
        {
            rank = "F";
        }

        // S replaces A+ only when at least one serving time exists and the average is 15 s or
        // less, so the 101 example above becomes S.
        if (score >= 95f && gameParam.servingTimes.Count > 0 && avgServingTime <= 15.0f)
        {
            rank = "S";
        }
    }

    public void OnNavButtonClick(Button b)
    {
        // Both buttons are disabled first, so a second click cannot start another fade and load.
        gtmBtn.GetComponent<Button>().interactable = false;
        paBtn.GetComponent<Button>().interactable = false;

        if (b.name.Equals("GoToMenu"))
        {   
            StartCoroutine(AnimateFadeOut(1.5f, "LandingScene"));
            audioSource.PlayOneShot(goToMenuBtnSound);
        }
        else if (b.name.Equals("PlayAgain"))
        {
            StartCoroutine(AnimateFadeOut(1.5f, "GameScene"));
            audioSource.PlayOneShot(playAgainBtnSound);
        }
        else
        {
            Debug.Log("Error OnNavButtonClick: unknown button");
        }
    }
    
    IEnumerator AnimateFadeOut(float duration, string toScene)
    {
        float elapsedTime = 0.0f;

        Color c = Color.black;
        Color c1 = Color.white;

        // Only the trip to GameScene shows a loading message; the fade back to the menu shows
        // empty text.
        if (toScene.Equals("GameScene"))
        {
            loadingText.text = "Getting ready to brew...";
        }
        else
        {
            loadingText.text = string.Empty;
        }

        while (elapsedTime <= duration)
        {
            elapsedTime += Time.deltaTime;

            c.a = Mathf.Lerp(0.0f, 1.0f, elapsedTime / duration);
            c1.a = c.a;

            curtain.color = c;
            loadingText.color = c1;

            yield return null;
        }
        ao = SceneManager.LoadSceneAsync(toScene);
    }

    IEnumerator AnimateMusicFadeIn(float duration)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= duration)
        {
            // Volume is set before elapsedTime advances, so the first frame plays at 0. The loop
            // can exit below 1, so the assignment after it makes sure the music ends at full
            // volume.
            audioSource.volume = elapsedTime / duration;
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        audioSource.volume = 1.0f;
    }
}
