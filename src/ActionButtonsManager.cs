/*
 * Routes clicks from the action buttons. The menu buttons slide a menu panel in or out, with a
 * sound. Any other button is refused while the size prompt is showing. Otherwise the serve button
 * sets animator flags on the cup that matches the last size choice. Start takes the four cups from
 * a CupsResourcesManager on the object named "CupsResources", so that object must exist when this
 * starts. SetSizeClick must be called before a serve click, because serving reads sizeClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionButtonsManager : MonoBehaviour {

    public GameManager gameManager;

    public GameObject sizeSelectionPrompt;
    public GameObject menu;
    /// <summary>
    /// Holds the small, medium, large and extra-large cups at indices 0 to 3, in the order
    /// HandleActionClick maps the size option names.
    /// </summary>
    private GameObject[] cups;

    public AudioClip menuOpenSound;
    public AudioClip menuCloseSound;

    private AudioSource audioSource;
    private Button prevClick;
    private Button sizeClick;

    // Use this for initialization
    void Start () {
        // Needs an AudioSource on this same object, because both menu coroutines play their clips
        // through it.
        audioSource = GetComponent<AudioSource> ();
        cups = new GameObject[4];
        cups [0] = GameObject.Find ("CupsResources").GetComponent<CupsResourcesManager> ().SmallCup;
        cups [1] = GameObject.Find ("CupsResources").GetComponent<CupsResourcesManager> ().MediumCup;
        cups [2] = GameObject.Find ("CupsResources").GetComponent<CupsResourcesManager> ().LargeCup;
        cups [3] = GameObject.Find ("CupsResources").GetComponent<CupsResourcesManager> ().XLargeCup;
    }

    /// <summary>
    /// Decides what to do from the button's name. The menu buttons are checked first, so the menu
    /// opens and closes even while the size prompt is active.
    /// </summary>
    public void HandleActionClick (Button b) {

        if (b.name.Equals ("MenuBtn")) {
            StartCoroutine (animateMenuSlideIn (1f));
            return;
        } else if (b.name.Equals ("MenuCloseBtn")) {
            StartCoroutine (animateMenuSlideOut (1f));
            return;
        }

        // While no size is chosen, clicking nudges the prompt upward at speed 5. It does this only
        // when the prompt's vertical velocity is exactly 0, so repeated clicks don't restart a
        // jump already under way.
        if (sizeSelectionPrompt.activeSelf) {
            print ("player hasn't selected a cup size! Can't serve!");
            if (sizeSelectionPrompt.GetComponent<Rigidbody2D> ().velocity.y == 0) {
                sizeSelectionPrompt.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 5f);
            }
            return;
        } else {
            if (b.name.Equals ("ServeBtn")) {
                // Maps the stored size button's name to a cup index. A name outside the four
                // options only prints an error and changes no cup.
                if (sizeClick.name.Equals ("SmallOption")) {
                    cups [0].GetComponent<Animator> ().SetBool ("isServed", true);
                    cups [0].GetComponent<Animator> ().SetBool ("isSelected", false);
                } else if (sizeClick.name.Equals ("MediumOption")) {
                    cups [1].GetComponent<Animator> ().SetBool ("isServed", true);
                    cups [1].GetComponent<Animator> ().SetBool ("isSelected", false);
                } else if (sizeClick.name.Equals ("LargeOption")) {
                    cups [2].GetComponent<Animator> ().SetBool ("isServed", true);
                    cups [2].GetComponent<Animator> ().SetBool ("isSelected", false);
                } else if (sizeClick.name.Equals ("XLargeOption")) {
                    cups [3].GetComponent<Animator> ().SetBool ("isServed", true);
                    cups [3].GetComponent<Animator> ().SetBool ("isSelected", false);
                } else {
                    print ("Error in ActionButtonsManager::HandleActionClick(Button b)");
                }
            }
        }
        // Reached only by non-menu clicks made while the prompt is hidden.
        prevClick = b;
    }

    /// <summary>
    /// Called when a size is picked. The stored button decides which cup the next serve click
    /// animates.
    /// </summary>
    public void SetSizeClick (Button b) {
        sizeClick = b;
    }

    public void CloseMenu() {
        StartCoroutine(animateMenuSlideOut(1f));
    }

    /// <summary>
    /// The target is the current x plus 80% of the screen width in world units (orthographicSize *
    /// 2 * aspect). For example, size 5 and aspect 1.6 give a width of 16 and a shift of 12.8. Each
    /// frame lerps from the already-moved position with t = elapsed / duration, so the motion eases
    /// out toward the target.
    /// </summary>
    IEnumerator animateMenuSlideIn (float duration) {

        float elapsedTime = 0.0f;

        audioSource.PlayOneShot (menuOpenSound);

        Vector3 targetPos = menu.transform.position + new Vector3 (Camera.main.orthographicSize * 2.0f * Camera.main.aspect * 0.8f, 0, 0);

        while (elapsedTime <= duration) {
            menu.transform.position = new Vector3 (Mathf.Lerp (menu.transform.position.x, targetPos.x, elapsedTime / duration), menu.transform.position.y, menu.transform.position.z);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    IEnumerator animateMenuSlideOut (float duration) {

        float elapsedTime = 0.0f;

        audioSource.PlayOneShot (menuCloseSound);

        // Slides back to a fixed x at the left screen edge, -orthographicSize * aspect. With size
        // 5 and aspect 1.6 that is -8. The y and z stay unchanged.
        Vector3 targetPos = new Vector3 (-Camera.main.orthographicSize * Camera.main.aspect, menu.transform.position.y, menu.transform.position.z);

        while (elapsedTime <= duration) {
            menu.transform.position = new Vector3 (Mathf.Lerp (menu.transform.position.x, targetPos.x, elapsedTime / duration), menu.transform.position.y, menu.transform.position.z);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
}
