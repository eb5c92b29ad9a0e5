/*
 * Runs a menu of side-by-side panels and starts the game scene. The panels slide so that panel
 * panelToShow fills the screen, and the navigation buttons change that index and the indicator
 * dots. A game-mode button stores the chosen mode on the shared GameParameters object, fades to
 * black and only then starts loading GameScene asynchronously. Update watches that load and starts
 * fading the music once it is nearly done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour {
    public GameObject[] panels;
    public GameObject[] navDots;
    public GameObject leftBtn, rightBtn;
    public GameObject tmsBtn, emsBtn, blpBtn;

    AudioSource audioSource;

    public AudioClip leftBtnSound, rightBtnSound, gameModeSelectionSound;

    public GameParameters gameParam;

    int panelToShow = 0;

    public Text loadingText;
    public GameObject loadingBar;
    AsyncOperation ao = null;
    bool doneLoadingGameScene = false;

    public Image curtain;

    float screenWidth, screenHeight;

    void Awake()
    {
        // Covers the screen before the first frame, so the fade-in started in Start begins from
        // full black.
        curtain.color = Color.black;
    }
    
    void Start () {
        // Converts the orthographic size to world units: size 5 at aspect 16:9 gives a height of
        // 10 and a width of about 17.78, which is one panel width.
        screenHeight = Camera.main.orthographicSize * 2.0f;
        screenWidth = screenHeight * Camera.main.aspect;

        audioSource = GetComponent<AudioSource>();

        // Looks up the object named GameParam at runtime, replacing any value set on the public
        // field.
        gameParam = GameObject.Find("GameParam").GetComponent<GameParameters>();

        StartCoroutine(AnimateFadeIn(1.5f));
    }
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        for (int i = 0; i < panels.Length; i++)
        {
            // Panel i sits (i - panelToShow) screen widths from the origin, so the shown panel is
            // at x 0 and its neighbours sit just off screen. The Lerp closes part of the gap each
            // frame, which eases the slide.
            Vector3 newPosition = new Vector3((i - panelToShow) * screenWidth, panels[i].transform.position.y, 0);
            panels[i].transform.position = Vector3.Lerp(panels[i].transform.position, newPosition, Time.deltaTime * 10);
        }

        // ao stays null until the fade-out finishes. The flag makes the music fade start once,
        // when progress first reads 0.9 or more; if the load is already done when first seen, the
        // flag is set without a fade.
        if (ao != null)
        {
            if (!doneLoadingGameScene)
            {
                if (!ao.isDone)
                {
                    if (ao.progress >= 0.9f)
                    {
                        doneLoadingGameScene = true;
                        StartCoroutine(AnimateMusicFadeOut(1.0f));
                    }
                }
                else
                {
                    doneLoadingGameScene = true;
                }
            }
            
        }
	}

    public void OnGameMoveSelectionButtonClick(Button b)
    {
        audioSource.PlayOneShot(gameModeSelectionSound);

        if (b.name.Equals("ThreeMinuteSpreeBtn"))
        {
            gameParam.gameMode = GameParameters.GameMode.THREEMIN;
        }
        else if (b.name.Equals("EightMinuteSpreeBtn"))
        {
            gameParam.gameMode = GameParameters.GameMode.EIGHTMIN;
        }
        else if (b.name.Equals("BrewLikeAProBtn"))
        {
            gameParam.gameMode = GameParameters.GameMode.BREWPRO;
        }
        else
        {
            Debug.Log("Error OnGameMoveSelectionButtonClick: unknown button");
        }

        // Disabling all three mode buttons stops a second click from starting another fade-out and
        // load.
        tmsBtn.GetComponent<Button>().interactable = false;
        emsBtn.GetComponent<Button>().interactable = false;
        blpBtn.GetComponent<Button>().interactable = false;

        StartCoroutine(AnimateFadeOut(1.5f));
    }

    public void OnNavButtonClick(Button b)
    {
        if (b.name.Equals("GoLeft"))
        {
            // Both directions keep panelToShow within 0 to panels.Length-1; at a bound the click
            // changes nothing and plays no sound.
            if (panelToShow > 0)
            {
                panelToShow--;
                for (int i = 0; i < navDots.Length; i++)
                {
                    if (i != panelToShow)
                    {
                        navDots[i].GetComponent<Image>().color = Color.gray;
                    }
                    else
                    {
                        navDots[i].GetComponent<Image>().color = Color.white;
                    }
                }
                audioSource.PlayOneShot(leftBtnSound);
            }
        }
        else if (b.name.Equals("GoRight"))
        {
            if (panelToShow < panels.Length -1)
            {
                panelToShow++;
                for (int i = 0; i < navDots.Length; i++)
                {
                    if (i != panelToShow)
                    {
                        navDots[i].GetComponent<Image>().color = Color.gray;
                    }
                    else
                    {
                        navDots[i].GetComponent<Image>().color = Color.white;
                    }
                }
                audioSource.PlayOneShot(rightBtnSound);
            }
        }
        else
        {
            Debug.Log("Error OnNavButtonClick: unknown button");
        }

        // Only the button facing the reached bound is disabled there; both are enabled while the
        // index is strictly inside the range.
        if (panelToShow == 0)
        {
            leftBtn.GetComponent<Button>().interactable = false;
        }
        else if (panelToShow == panels.Length - 1)
        {
            rightBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            leftBtn.GetComponent<Button>().interactable = true;
            rightBtn.GetComponent<Button>().interactable = true;
        }
    }

    IEnumerator LoadGameSceneAsync()
    {
        ao = SceneManager.LoadSceneAsync("GameScene");
        yield return ao;
    }

    IEnumerator AnimateFadeOut(float duration)
    {
        float elapsedTime = 0.0f;

        Color c = Color.black;
        Color c1 = Color.white;

        while (elapsedTime <= duration)
        {
            elapsedTime += Time.deltaTime;

            // Lerp clamps its t, so the last frame, which may overshoot the duration, still ends
            // fully opaque, and the loading text fades in with the curtain.
            c.a = Mathf.Lerp(0.0f, 1.0f, elapsedTime / duration);
            c1.a = c.a;

            curtain.color = c;
            loadingText.color = c1;

            yield return null;
        }

        // The load starts only after the screen is fully black.
        ao = SceneManager.LoadSceneAsync("GameScene");
    }

    IEnumerator AnimateFadeIn(float duration)
    {
        float elapsedTime = 0.0f;

        Color c = Color.black;
        while (elapsedTime <= duration)
        {
            elapsedTime += Time.deltaTime;
            c.a = Mathf.Lerp(1.0f, 0.0f, elapsedTime / duration);

            curtain.color = c;

            yield return null;
        }
    }

    IEnumerator AnimateMusicFadeOut(float duration)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= duration)
        {
            elapsedTime += Time.deltaTime;

            audioSource.volume = Mathf.Lerp(0.5f, 0.0f, elapsedTime / duration);

            yield return null;
        }
    }
}
