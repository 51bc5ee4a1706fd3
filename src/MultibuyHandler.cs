/*
 * Keeps the buy-quantity selector for the grog buttons in PlayerHandler.GrogsButton. The x1, x10
 * and x100 buttons set a fixed multiPlier on each found grog and re-price it. The max button
 * starts a coroutine that, every half second, sets each found grog's multiPlier to the most levels
 * the current gold can pay for. Each selection first stops that coroutine and whites out every
 * button, then greys the chosen one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultibuyHandler : MonoBehaviour
{
    public int buttonIndex; // Order is      x1, x10, x100, xAll
    //Starts out at 1 because you always buy at least 1 

    public GameObject[] buttons;

    GameObject PH;

    // Start is called before the first frame update
    void Start()
    {
        PH = GameObject.Find("PlayerHandler");
        // Selecting x1 at Start makes the prices correct before the player picks anything.
        X1ButtonHit();
    }

    public void X1ButtonHit()
    {
        buttonIndex = 1;
        MenuUpdate();
    }
    public void X10ButtonHit()
    {
        buttonIndex = 2;
        MenuUpdate();
    }
    public void X100ButtonHit()
    {
        buttonIndex = 3;
        MenuUpdate();
    }
    public void XMaxButtonHit()
    {
        buttonIndex = 4;
        MenuUpdate();
    }

    public void MenuUpdate()
    {
        buttonReset();
        buttonActions();

    }

    public void buttonReset()
    {
        // Clearing max and stopping by name ends FindMax, which was also started by name.
        max = false;
        StopCoroutine("FindMax");
        foreach(GameObject x in buttons)
        {
            x.GetComponent<Image>().color = Color.white;
        }
    }

    public void buttonActions()
    {
        if (buttonIndex == 1)
        {
            // buttons is ordered x1, x10, x100, max, so index buttonIndex-1 is the chosen button.
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.grey;

            foreach (GameObject x in PH.GetComponent<PlayerHandler>().GrogsButton)
            {
                // Buttons not yet found are skipped and keep their previous multiPlier.
                if (x.GetComponent<ButtonGrog>().found)
                {
                    x.GetComponent<ButtonGrog>().multiPlier = 1;
                    x.GetComponent<ButtonGrog>().UpdateCost();
                    x.GetComponent<ButtonGrog>().priceUpdate();
                }
            }
        }
        else if (buttonIndex == 2)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.grey;

            foreach (GameObject x in PH.GetComponent<PlayerHandler>().GrogsButton)
            {
                if (x.GetComponent<ButtonGrog>().found)
                {
                    x.GetComponent<ButtonGrog>().multiPlier = 10;
                    x.GetComponent<ButtonGrog>().UpdateCost();
                    x.GetComponent<ButtonGrog>().priceUpdate();
                }
            }
        }
        else if (buttonIndex == 3)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.grey;

            foreach (GameObject x in PH.GetComponent<PlayerHandler>().GrogsButton)
            {
                if (x.GetComponent<ButtonGrog>().found)
                {
                    x.GetComponent<ButtonGrog>().multiPlier = 100;
                    x.GetComponent<ButtonGrog>().UpdateCost();
                    x.GetComponent<ButtonGrog>().priceUpdate();
                }
            }
        }
        else if (buttonIndex == 4)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.grey;
            //Run the max calculation every half second
            max = true;
            // The first max values appear only after the coroutine's first half-second wait.
            StartCoroutine("FindMax");


        }
    }
    bool max = false;
    /// <summary>
    /// For each found grog it adds the cost of one more level at a time, cost times upgradeCostMult
    /// to that level, until the running total exceeds gold; the count before that point becomes the
    /// multiplier. With cost 10, mult 2, level 0 and 35 gold: 10 gives a total of 10, 20 gives 30,
    /// and then 40 would make 70, so multiPlier is 2.
    /// </summary>
    IEnumerator FindMax()
    {
        while (max)
        {

            yield return new WaitForSeconds(0.5f);
            foreach (GameObject x in PH.GetComponent<PlayerHandler>().GrogsButton)
            {

                bool xCheck = true;
                double cashFlow = 0;
                int multi = 0;
                while (xCheck && x.GetComponent<ButtonGrog>().found)
                {
                    if (x.GetComponent<ButtonGrog>().found)
                    {
                        //Calculate Max
                        cashFlow += x.GetComponent<ButtonGrog>().grog.GetComponent<Grog>().cost * Mathf.Pow((float)x.GetComponent<ButtonGrog>().grog.GetComponent<Grog>().upgradeCostMult, x.GetComponent<ButtonGrog>().currentLevel + multi);
                        if (PH.GetComponent<PlayerHandler>().gold < cashFlow)
                        {
                            xCheck = false;

                            // If not even one level is affordable, the multiplier falls back to 1,
                            // so the button shows the next level's price.
                            if (multi == 0)
                            {
                                x.GetComponent<ButtonGrog>().multiPlier = 1;
                            }
                            else
                            {
                                x.GetComponent<ButtonGrog>().multiPlier = multi;
                            }
                        }
                        else
                        {
                            multi++;
                        }

                    }
                }
                if (x.GetComponent<ButtonGrog>().found)
                {
                    // Recomputes Upcost from the new multiPlier, using the same sum as the loop
                    // above.
                    x.GetComponent<ButtonGrog>().UpdateCost();
                    x.GetComponent<ButtonGrog>().priceUpdate();
                }
            }
        }
    }
}
