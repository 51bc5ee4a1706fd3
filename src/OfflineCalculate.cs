/*
 * Shows a panel with the gold earned while away and adds that gold to the player's total when the
 * panel is dismissed. The gold field must be set before the panel is enabled, because OnEnable
 * builds the message from it. Both claim and AD add the amount and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineCalculate : MonoBehaviour
{
    public double gold;
    public GameObject PH;
    public Text bodyText;

    public GameObject GH;

    void OnEnable()
    {
        PH = GameObject.Find("PlayerHandler");
        GH = GameObject.Find("GoldHandler");
        bodyText.text = "While you were away you earned " + GH.GetComponent<GoldUpdater>().formatGold(gold) + " Gold!";
    }

    public void claim()
    {
        PH.GetComponent<PlayerHandler>().gold += gold;
        gameObject.SetActive(false);
    }

    public void AD()
    {
        PH.GetComponent<PlayerHandler>().gold += gold;
        gameObject.SetActive(false);


    }
}
