/*
 * Snaps a horizontally scrolling row of buttons so that the button nearest a reference point comes
 * to rest on it. Each frame, Update finds the button whose world x is closest to centreToCompare.
 * Unless a drag is in progress, it then eases the scroll container toward the anchored x that puts
 * that button there. StartDrag and EndDrag switch the dragging flag, and SetTriggerClick must run
 * first because both compare the object's name against its value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionScrollController : MonoBehaviour {

    public RectTransform optionScroll;

    public Button[] buttons;

    public RectTransform centreToCompare;
    
    public float smoothTime;

    float[] distances;

    bool dragging = false;

    float buttonDist;
    int minButtonIndex;

    /// <summary>
    /// Carries SmoothDamp's velocity from frame to frame; without it the easing would restart from
    /// rest every call.
    /// </summary>
    float xVelocity;

    string triggerClick;

	// Use this for initialization
	void Start () {
        distances = new float[buttons.Length];

        // Assumes at least two buttons, evenly spaced along x, e.g. 212.7 units apart.
        buttonDist = Mathf.Abs(buttons[1].GetComponent<RectTransform>().anchoredPosition.x - buttons[0].GetComponent<RectTransform>().anchoredPosition.x);
    }
	
	// Update is called once per frame
	void Update () {
        minButtonIndex = 0;
        float minDist = Mathf.Infinity;

        for(int i = 0; i < buttons.Length; i++)
        {
            distances[i] = Mathf.Abs(centreToCompare.transform.position.x - buttons[i].transform.position.x);

            if(distances[i] < minDist)
            {
                minButtonIndex = i;
                minDist = distances[i];
            }
        }

        if (!dragging)
        {
            // Button i rests at offset -i times the spacing, so nearest index 2 with spacing 212.7
            // gives a target of -425.4.
            LerpToButton(minButtonIndex * -buttonDist);
        }
    }

    void LerpToButton(float position)
    {
        float newX = Mathf.SmoothDamp(optionScroll.anchoredPosition.x, position, ref xVelocity, smoothTime); 

        Vector2 newPosition = new Vector2(newX, optionScroll.anchoredPosition.y);

        optionScroll.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        if (gameObject.name.Contains(triggerClick))
        {
            dragging = true;
        }
    }

    public void EndDrag()
    {
        if (gameObject.name.Contains(triggerClick))
        {
            dragging = false;
        }
    }

    public void SetTriggerClick(string trigger)
    {
        triggerClick = trigger;
    }
}
