/*
 * Manages the two option rows and the scroll panel of choices. Clicking an option button opens the
 * panel with the scroll that matches the button's name. Clicking the same button again closes it,
 * and clicking a different one switches to that button's scroll. The layout changes by setting
 * RectTransform anchors directly. Every click is refused while the size prompt is shown. prevClick
 * and optionSelectionClosed together decide which toggle case applies, and the active button is
 * marked with half alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class OptionButtonsManager : MonoBehaviour {

	public GameObject topOptionRow;
	public GameObject bottomOptionRow;
    public GameObject optionSelection;
    public GameObject[] optionScrolls;
    public OptionScrollController[] optionScrollCtrs;

    public GameObject sizeSelectionPrompt;

    /// <summary>
    /// The last option button clicked. Its tint is restored whenever the panel closes.
    /// </summary>
    Button prevClick;
    bool optionSelectionClosed = true;
    float optionSelectionCloseVel;
    bool isAnimating = false;

    /// <summary>
    /// The open layout lifts the top row to 0.2–0.3 of the parent height and the panel's top edge
    /// to 0.2. The loop indexes both arrays by optionScrolls.Length, so optionScrollCtrs must be at
    /// least that long. At least six scrolls are needed for the fallback index 5.
    /// </summary>
    void openOptionSelection (string triggerClick) {

        topOptionRow.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, 0.2f);
        topOptionRow.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, 0.3f);

        optionSelection.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, 0.2f);

        optionSelection.SetActive (true);
  
        for (int i = 0; i < optionScrolls.Length; i++) {
            optionScrolls [i].SetActive (false);
            optionScrollCtrs [i].SetTriggerClick (triggerClick);
        }

        // Decaf, Shots, Syrup, Milk and Custom map to scrolls 0 to 4, and any other name maps to
        // 5. The ScrollRect content is reassigned so that scrolling moves the visible list.
        if (triggerClick.Equals ("DecafOption")) {
            optionScrolls [0].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [0].GetComponent<RectTransform> ();
        } else if (triggerClick.Equals ("ShotsOption")) {
            optionScrolls [1].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [1].GetComponent<RectTransform> ();
        } else if (triggerClick.Equals ("SyrupOption")) {
            optionScrolls [2].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [2].GetComponent<RectTransform> ();
        } else if (triggerClick.Equals ("MilkOption")) {
            optionScrolls [3].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [3].GetComponent<RectTransform> ();
        } else if (triggerClick.Equals ("CustomOption")) {
            optionScrolls [4].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [4].GetComponent<RectTransform> ();
        } else {
            optionScrolls [5].SetActive (true);
            optionSelection.GetComponent<ScrollRect> ().content = optionScrolls [5].GetComponent<RectTransform> ();
        }
        optionSelectionClosed = false;
    }

    /// <summary>
    /// Restores the closed layout, with the top row at 0.1–0.2 and the panel's top edge at 0.1, and
    /// makes the previous button opaque again.
    /// </summary>
    public void CloseOptionSelection () {
        topOptionRow.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, 0.1f);
        topOptionRow.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, 0.2f);

        optionSelection.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, 0.1f);
        optionSelection.SetActive (false);

        if (prevClick != null) {
            prevClick.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
        } 
        optionSelectionClosed = true;
    }

    public void HandleOptionClick (Button b) {

        // Closes any open panel and nudges the prompt upward only when it is at rest, the same as
        // the action buttons do.
        if (sizeSelectionPrompt.activeSelf) {
            print ("player hasn't selected a cup size! Can't open options!");
            CloseOptionSelection();
            if (sizeSelectionPrompt.GetComponent<Rigidbody2D>().velocity.y == 0) {
                sizeSelectionPrompt.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 5f);
            }
            return;
        }
        // For example, a Shots click with the panel closed opens it, and a second Shots click
        // closes it. A Milk click while Shots is open closes the panel, reopens it on Milk's
        // scroll, dims Milk and restores Shots.
        if (prevClick == null) {
            openOptionSelection (b.name);
            b.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
        } else if (optionSelectionClosed && prevClick.name.Equals (b.name)) {
            openOptionSelection(b.name);
            b.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
        } else if (optionSelectionClosed && !prevClick.name.Equals(b.name)) {
            openOptionSelection (b.name);
            b.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
        } else if (!optionSelectionClosed && prevClick.name.Equals(b.name)) {
            CloseOptionSelection();
            b.GetComponent<Image> ().color = new Color (1, 1, 1, 1f);
        } else if (!optionSelectionClosed && !prevClick.name.Equals(b.name)) {
            CloseOptionSelection();
            openOptionSelection (b.name);
            b.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
            prevClick.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
        }
        prevClick = b;
    }

    /// <summary>
    /// Eases the anchors toward the closed layout with SmoothDamp over the duration, and sets
    /// isAnimating while it runs.
    /// </summary>
    IEnumerator animateOptionSelectionClose (float duration) {

        isAnimating = true;
        float elapsedTime = 0.0f;
        optionSelectionCloseVel = 0;
        while (elapsedTime <= duration) {
            topOptionRow.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMin.y, 0.1f, ref optionSelectionCloseVel, duration));
            topOptionRow.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMax.y, 0.2f, ref optionSelectionCloseVel, duration));

            optionSelection.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (optionSelection.GetComponent<RectTransform> ().anchorMax.y, 0.1f, ref optionSelectionCloseVel, duration));

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        isAnimating = false;
    }

    /// <summary>
    /// First eases to the closed layout, then resets the velocity and eases to the open layout
    /// (0.2–0.3, panel top 0.2). Each phase lasts the duration.
    /// </summary>
    IEnumerator animateOptionSelection (float duration) {

        isAnimating = true;
        float elapsedTime = 0.0f;
        optionSelectionCloseVel = 0;
        while (elapsedTime <= duration) {
            topOptionRow.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMin.y, 0.1f, ref optionSelectionCloseVel, duration));
            topOptionRow.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMax.y, 0.2f, ref optionSelectionCloseVel, duration));

            optionSelection.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (optionSelection.GetComponent<RectTransform> ().anchorMax.y, 0.1f, ref optionSelectionCloseVel, duration));

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        elapsedTime = 0.0f;
        optionSelectionCloseVel = 0;
        while (elapsedTime <= duration) {
            topOptionRow.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMin.y, 0.2f, ref optionSelectionCloseVel, duration));
            topOptionRow.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (topOptionRow.GetComponent<RectTransform> ().anchorMax.y, 0.3f, ref optionSelectionCloseVel, duration));

            optionSelection.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, Mathf.SmoothDamp (optionSelection.GetComponent<RectTransform> ().anchorMax.y, 0.2f, ref optionSelectionCloseVel, duration));

            elapsedTime += Time.deltaTime;
            yield return null;
        }
        isAnimating = false;
    }
}
