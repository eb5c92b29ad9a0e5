/*
 * Keeps a single holder of the four cup objects that survives scene loads. The first instance
 * registers itself as Instance, persists, and fills each cup left unassigned in the scene by
 * instantiating the same-named prefab from Resources. Any later copy destroys itself at once.
 */
using UnityEngine;

public class CupsResourcesManager : MonoBehaviour {

    public GameObject SmallCup;
    public GameObject MediumCup;
    public GameObject LargeCup;
    public GameObject XLargeCup;

    /// <summary>
    /// Set by the first Awake. A non-null value marks any later copy as a duplicate.
    /// </summary>
    public static CupsResourcesManager Instance;

    // Use this for initialization
    void Awake () {

        if (Instance != null) {
            DestroyImmediate (transform.gameObject);
        } else {
            DontDestroyOnLoad (transform.gameObject);
            Instance = this;

            // A cup assigned in the inspector is kept, and only a null one is loaded. Renaming
            // removes the "(Clone)" suffix that Instantiate adds, and each cup is marked to
            // persist along with the holder.
            if (SmallCup == null) 
                SmallCup = Instantiate (Resources.Load ("SmallCup", typeof(GameObject))) as GameObject;
            SmallCup.name = "SmallCup";
            DontDestroyOnLoad (SmallCup);

            if (MediumCup == null) 
                MediumCup = Instantiate (Resources.Load ("MediumCup", typeof(GameObject))) as GameObject;
            MediumCup.name = "MediumCup";
            DontDestroyOnLoad (MediumCup);

            if (LargeCup == null) 
                LargeCup = Instantiate (Resources.Load ("LargeCup", typeof(GameObject))) as GameObject;
            LargeCup.name = "LargeCup";
            DontDestroyOnLoad (LargeCup);

            if (XLargeCup == null) 
                XLargeCup = Instantiate (Resources.Load ("XLargeCup", typeof(GameObject))) as GameObject;
            XLargeCup.name = "XLargeCup";
            DontDestroyOnLoad (XLargeCup);
        }
	}
}
