/*
 * Records a six-slot drink order from UI button clicks and shows each choice on the button that
 * opened it. SetTriggerClick must be called first to pick the category button, then
 * HandleOptionClick copies the clicked option's label into that category's slot and onto the
 * category button. Slot choice depends on the trigger's name, and each accepted or refused click
 * plays its own sound. ClearOrder resets the slots and button labels, and GetCurrentOrder hands
 * out a copy of the slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderOptionButtonsManager : MonoBehaviour {
    public Button[] orderButtons;
    public AudioClip optionClickValidSound;
    public AudioClip optionClickInvalidSound;

    private AudioSource audioSource;
    private Button triggerOptionButton;
    /// <summary>
    /// Slots by index: 0 Decaf, 1 Shots, 2 Syrup, 3 Milk, 4 Custom, 5 any other trigger name.
    /// </summary>
    private string[] orders = new string[6];
    /// <summary>
    /// When false, a slot can only be filled while it is still null or empty, so an earlier choice
    /// stays.
    /// </summary>
    private bool canChangeOrder = true;

    void Start() {
        // HandleOptionClick plays sounds through this, so an AudioSource must sit on the same
        // GameObject.
        audioSource = GetComponent<AudioSource>();
    }

    public void ClearOrder() {
        orders = new string[6];
        for (int i = 0; i < orders.Length; i++) {
            // Slots start as empty strings rather than null; both count as unfilled in
            // HandleOptionClick.
            orders[i] = string.Empty;
        }

        // Clears every button's label, however many buttons there are, not just six.
        for (int i = 0; i < orderButtons.Length; i++) {
            orderButtons[i].gameObject.GetComponentInChildren<Text>().text = string.Empty;
        }
    }

    public string[] GetCurrentOrder() {
        // Returns a copy, so a caller replacing entries cannot change the stored order.
        return (string[])orders.Clone();
    }

    public void HandleOptionClick(Button b) {
        // A click is ignored until SetTriggerClick has picked a category button.
        if (triggerOptionButton == null) {
            return;
        }

        // The first matching substring wins, so a trigger named "ShotsMilk" fills slot 1, not slot
        // 3.
        if (triggerOptionButton.name.Contains("Decaf")) {
            if (canChangeOrder || string.IsNullOrEmpty(orders[0])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[0] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[0];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        } else if (triggerOptionButton.name.Contains("Shots")) {
            if (canChangeOrder || string.IsNullOrEmpty(orders[1])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[1] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[1];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        } else if (triggerOptionButton.name.Contains("Syrup")) {
            if (canChangeOrder || string.IsNullOrEmpty(orders[2])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[2] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[2];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        } else if (triggerOptionButton.name.Contains("Milk")) {
            if (canChangeOrder || string.IsNullOrEmpty(orders[3])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[3] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[3];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        } else if (triggerOptionButton.name.Contains("Custom")) {
            if (canChangeOrder || string.IsNullOrEmpty(orders[4])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[4] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[4];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        } else {
            // A name matching none of the five categories, such as "SizeButton", falls through to
            // slot 5.
            if (canChangeOrder || string.IsNullOrEmpty(orders[5])) {
                audioSource.PlayOneShot(optionClickValidSound);
                orders[5] = b.gameObject.GetComponentInChildren<Text>().text;
                triggerOptionButton.gameObject.GetComponentInChildren<Text>().text = orders[5];
            } else {
                audioSource.PlayOneShot(optionClickInvalidSound);
            }
        }
    }

    public void SetTriggerClick(Button trigger) {
        triggerOptionButton = trigger;
    }
}
