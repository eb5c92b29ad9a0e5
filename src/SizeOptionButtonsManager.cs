/*
 * Responds to cup-size button clicks while the dialog is in the ORDER state: it hides the size
 * prompt, clears the current order, resets all four cups and buttons, then shows and animates the
 * cup matching the clicked button and inverts that button's colours. Cups come from the
 * CupsResources object in Awake, which must exist by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeOptionButtonsManager : MonoBehaviour
{
    public GameManager gameManager;
    public GameObject sizeSelectionPrompt;
    public OrderOptionButtonsManager orderOptionButtonsManager;
    public Button[] sizeButtons;
    private Button triggerSizeOptionButton;
    /// <summary>
    /// Filled in Awake in fixed size order; the click handler uses the same index for sizeButtons,
    /// so sizeButtons needs at least four entries in that order.
    /// </summary>
    GameObject[] cups;

    public void Awake()
    {
        cups = new GameObject[4];
        cups[0] = GameObject.Find("CupsResources").GetComponent<CupsResourcesManager>().SmallCup;
        cups[1] = GameObject.Find("CupsResources").GetComponent<CupsResourcesManager>().MediumCup;
        cups[2] = GameObject.Find("CupsResources").GetComponent<CupsResourcesManager>().LargeCup;
        cups[3] = GameObject.Find("CupsResources").GetComponent<CupsResourcesManager>().XLargeCup;
    }



    public void handleSizeOptionClick(Button b)
    {
        // Clicks in any other dialog state are ignored, leaving cups and button colours untouched.
        if (gameManager.currentStatus != GameManager.DialogStatus.ORDER)
        {
            return;
        }

        sizeSelectionPrompt.SetActive(false);
        orderOptionButtonsManager.ClearOrder();
        for (int i = 0; i < cups.Length; i++) 
        {
            // Parks each cup 30% of the camera's visible height below centre; with an orthographic
            // size of 5 that is y = -3.
            cups[i].transform.position = new Vector3(0, -Camera.main.orthographicSize * 2 * 0.3f, 0);
            cups[i].SetActive(false);
            sizeButtons[i].transform.Find("Text").GetComponent<Text>().color = Color.black;
            sizeButtons[i].GetComponent<Image>().color = Color.white;

        }       
         
        // Matching is by GameObject name; any name other than the first three selects the extra
        // large cup.
        if (b.name.Equals("SmallOption"))
        {
            cups[0].SetActive(true);
            cups[0].GetComponent<Animator>().SetBool("isSelected", true);
            sizeButtons[0].transform.Find("Text").GetComponent<Text>().color = Color.white;
            sizeButtons[0].GetComponent<Image>().color = Color.black;
        }
        else if (b.name.Equals("MediumOption"))
        {
            cups[1].SetActive(true);
            cups[1].GetComponent<Animator>().SetBool("isSelected", true);
            sizeButtons[1].transform.Find("Text").GetComponent<Text>().color = Color.white;
            sizeButtons[1].GetComponent<Image>().color = Color.black;
        }
        else if (b.name.Equals("LargeOption"))
        {
            cups[2].SetActive(true);
            cups[2].GetComponent<Animator>().SetBool("isSelected", true);
            sizeButtons[2].transform.Find("Text").GetComponent<Text>().color = Color.white;
            sizeButtons[2].GetComponent<Image>().color = Color.black;
        }
        else 
        {
            cups[3].SetActive(true);
            cups[3].GetComponent<Animator>().SetBool("isSelected", true);
            sizeButtons[3].transform.Find("Text").GetComponent<Text>().color = Color.white;
            sizeButtons[3].GetComponent<Image>().color = Color.black;
        }

        triggerSizeOptionButton = b;

    }

}
