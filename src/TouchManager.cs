/*
 * Reads single-finger touches each frame and, unless the touch is a fast long swipe, closes the
 * option selection when the finger lifts above the lower 30% of the screen. The start position and
 * time are kept from Began until Ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchManager : MonoBehaviour
{

    public GameObject optionButtonsManager;
    private bool couldBeSwipe;
    private Vector2 touchStartPos;
    private float touchStartTime;
    /// <summary>
    /// Half the screen height, set in Start, e.g. 960 px on a 1920 px screen.
    /// </summary>
    private float swipeDistThreshold;
    private float swipeTimeThreshold = 1f;    // In seconds

    void Start()
    {
        swipeDistThreshold = .5f * Screen.height;
    }

    void Update()
    {
        // Only exactly one touch is handled; frames with two or more fingers do nothing.
        if (Input.touchCount > 0 && Input.touchCount == 1) 
        {
            Touch theTouch = Input.GetTouch(0);

            if (theTouch.phase == TouchPhase.Began)
            {
                couldBeSwipe = true;
                touchStartPos = theTouch.position;
                touchStartTime = Time.time;
            }

            if (theTouch.phase == TouchPhase.Ended)
            {
                float touchDeltaTime = Time.time - touchStartTime;
                float touchDistance = Vector2.Distance(theTouch.position, touchStartPos);
                // A swipe needs release within one second and travel beyond half the screen
                // height; such a touch closes nothing.
                if (couldBeSwipe && touchDeltaTime < swipeTimeThreshold && touchDistance > swipeDistThreshold)
                {
                    couldBeSwipe = false;
                }
                else if ( theTouch.position.y >  Screen.height* .3)
                {
                    optionButtonsManager.GetComponent<OptionButtonsManager>().CloseOptionSelection();
                }
            }


            if (theTouch.phase == TouchPhase.Stationary || theTouch.phase == TouchPhase.Moved)
            {
                // Passing the threshold before release keeps the touch a swipe.
                if (Vector2.Distance(theTouch.position, touchStartPos) > swipeDistThreshold)
                {
                    couldBeSwipe = true;
                }
            }
        }
    }
}
