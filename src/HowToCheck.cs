/*
 * Chooses which of two how-to panels to show at scene start from three saved upgrade flags: any
 * flag equal to 1 selects the upgraded panel, and otherwise the other panel is shown.
 */
using UnityEngine;

public class HowToCheck : MonoBehaviour
{
    public GameObject howToNotUpgradedObject;

    public GameObject howToUpgradedObject;

    void Start()
    {
        // A key that was never saved reads as 0, so a fresh install shows the not-upgraded panel.
        int fireballCheck = PlayerPrefs.GetInt("SwipeUpFireballNumber");

        int iceballCheck = PlayerPrefs.GetInt("SwipeUpIceballNumber");

        int poisonballCheck = PlayerPrefs.GetInt("SwipeUpPosionballNumber");

        if (fireballCheck == 1 || iceballCheck == 1 || poisonballCheck == 1)
        {
            howToNotUpgradedObject.SetActive(false);

            howToUpgradedObject.SetActive(true);
        }

        else
        {
            howToUpgradedObject.SetActive(false);

            howToNotUpgradedObject.SetActive(true);
        }
    }

    void Update()
    {

    }
}
