/*
 * Writes a grog's current damage into this object's Text, formatted by GoldUpdater and followed by
 * " Click Damage" or " DPS". ButtonGrog calls descFormatter after each spawn or purchase, and a
 * Dps grog with currentDamage 1500 reads "1.5 K DPS".
 */
using UnityEngine;
using UnityEngine.UI;

public class GrogDesc : MonoBehaviour
{
    public ButtonGrog thisButton;
    GameObject GoldFormatter;

    private void Awake()
    {
        GoldFormatter = GameObject.Find("GoldHandler");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void descFormatter()
    {
        string desc = "";
        if (thisButton.grog.GetComponent<Grog>().grogType == Grog.GrogType.ClickDamage)
        {
            desc = GoldFormatter.GetComponent<GoldUpdater>().formatGold(thisButton.grog.GetComponent<Grog>().currentDamage);
            desc += " Click Damage";
        }
        else if (Grog.GrogType.Dps == thisButton.grog.GetComponent<Grog>().grogType)
        {
            desc = GoldFormatter.GetComponent<GoldUpdater>().formatGold(thisButton.grog.GetComponent<Grog>().currentDamage);
            desc += " DPS";
        }


        gameObject.GetComponent<Text>().text = desc;
    }
}
