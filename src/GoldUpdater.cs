/*
 * Turns gold amounts into short text with one suffix per power of a thousand, and writes the
 * player's gold into this object's Text every frame. Other scripts find this object as
 * "GoldHandler" and call formatGold for prices, damage and offline earnings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldUpdater : MonoBehaviour
{
    GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("PlayerHandler");
    }

    // Update is called once per frame
    void Update()
    {
        
        gameObject.GetComponent<Text>().text = formatGold(Player.GetComponent<PlayerHandler>().gold);
    }

    public string formatGold(double Gold)
    {
        string goldString = "";
        // Fractions are dropped before formatting; the double passes through float for
        // Mathf.Floor.
        Gold = Mathf.Floor((float)Gold);
        if (Gold < 1000)
        {
            // Below 1000 the "###" format prints the whole number, such as 999. For 0 it prints an
            // empty string, which the check at the end replaces with "0".
            goldString = Gold.ToString("###");
        }
        else if (Gold < 1000000) //Thousand
        {
            // From here the value is divided by its unit and shown with at most one decimal, so
            // 1234 becomes "1.2 K".
            goldString = (Gold / 1000).ToString("0.#") + " K";
        }
        else if (Gold < 1000000000) //Million
        {
            goldString = (Gold / 1000000).ToString("0.#") + " M";
        }
        else if (Gold < 1000000000000) //Billion
        {
            goldString = (Gold / 1000000000).ToString("0.#") + " B";
        }
        else if (Gold < 1000000000000000) // Trillion
        {
            goldString = (Gold / 1000000000000).ToString("0.#") + " T";
        }
        else if (Gold < 1000000000000000000) //Quadrillion
        {
            goldString = (Gold / 1000000000000000).ToString("0.#") + " Q";
        }
        else if (Gold < 1e+20) //Quintillion
        {
            goldString = (Gold / 1e+18).ToString("0.#") + " q";
        }
        else if (Gold < 1e+23) //Sextilion
        {
            goldString = (Gold / 1e+21).ToString("0.#") + " S";
        }
        else if (Gold < 1e+26) //Septillion
        {
            goldString = (Gold / 1e+24).ToString("0.#") + " s";
        }
        else if (Gold < 1e+29) //Octillion
        {
            goldString = (Gold / 1e+27).ToString("0.#") + " O";
        }
        else if (Gold < 1e+32) //Nonillion
        {
            goldString = (Gold / 1e+30).ToString("0.#") + " N";
        }
        else //Decillion and more
        {
            goldString = (Gold / 1e+33).ToString("0.#") + " D";
        }
        if (Gold == 0)
        {
            goldString = "0";
        }
        return goldString;
    }
}
