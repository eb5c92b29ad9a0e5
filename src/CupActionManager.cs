/*
 * Plays cup sound effects through one AudioSource, and on eject moves the cup up off screen in a
 * coroutine, then passes the cup's object name to the GameManager for order evaluation.
 */
using UnityEngine;
using System.Collections;

public class CupActionManager : MonoBehaviour
{
    public AudioClip landingSound;
    public AudioClip sleevingSound;
    public AudioClip cappingSound;
    public AudioClip ejectingSound;
    public AudioClip pouringSound;

    private GameManager gameManager;

    private AudioSource audioSource;


    // Use this for initialization
    void Start()
    {
        // Start must run before any Play method, or audioSource is still null.
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayLandingSound()
    {
        audioSource.PlayOneShot(landingSound);
    }

    public void PlaySleevingSound()
    {
        audioSource.PlayOneShot(sleevingSound);
    }

    public void PlayCappingSound()
    {
        audioSource.PlayOneShot(cappingSound);
    }

    public void PlayPouringSound()
    {
        audioSource.PlayOneShot(pouringSound);
    }

    public void PlayEjectAnimation()
    {
        StartCoroutine(AnimateEject(1));
    }

    IEnumerator AnimateEject(float duration)
    {
        float elapsedTime = 0.0f;
        audioSource.PlayOneShot(ejectingSound);
        Vector3 origPos = transform.position;
        float screenHeight = Camera.main.orthographicSize * 2.0f;
        while (elapsedTime <= duration)
        {
            // Abs of the lerp makes a dip then a climb: at t=0 it cancels the offset, so y equals
            // origPos.y; at t=1/81 the cup sits screenHeight/20 lower; at t=1 it is nearly four
            // screen heights higher.
            transform.position = new Vector3(origPos.x, origPos.y - screenHeight / 20 + Mathf.Abs(Mathf.Lerp(-screenHeight / 20, screenHeight * 4.0f, elapsedTime / duration)), origPos.z);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Runs only after the movement loop ends.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.EvaluateAndServeOrder(this.name);
    }
}
