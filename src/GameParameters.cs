/*
 * Holds the chosen game mode and the session results across scene loads. The first instance
 * persists and becomes Instance, and later copies destroy themselves. GameManager clears and fills
 * servingTimes with per-cup seconds, and it writes the three counters just before loading the
 * results scene.
 */
using System.Collections;
using UnityEngine;

public class GameParameters : MonoBehaviour {

    public enum GameMode { NONE, THREEMIN, EIGHTMIN, BREWPRO};
    public GameMode gameMode;

    public static GameParameters Instance;

    public ArrayList servingTimes = new ArrayList ();

    public int NumOfCoffeeServed {
        get;
        set;
    }

    public int NumOfPerfectCupsServed {
        get;
        set;
    }

    public int NumOfMistakesMade {
        get;
        set;
    }

    // Use this for initialization
    void Awake () {

        if (Instance != null) {
            DestroyImmediate (transform.gameObject);
        } else {
            DontDestroyOnLoad (transform.gameObject);
            Instance = this;
        }
    }
}
