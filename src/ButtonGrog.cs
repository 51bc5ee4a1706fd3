/*
 * Drives one shop button for a grog. It keeps the grog's level, prices the next multiPlier levels
 * and shows that price. On click it charges PlayerHandler.gold and either spawns the grog through
 * SpawnGrog or upgrades the spawned one through Grog.onUpgrade. Each frame it colours the button
 * by affordability, and it shows "???" until the player's gold first reaches the price. After
 * every purchase UpdateCost must run before priceUpdate, and then GrogDesc.descFormatter refreshes
 * the damage text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGrog : MonoBehaviour
{
    public GameObject grog;
    public GameObject ParentObject;
    public GrogDesc desc;

    /// <summary>
    /// Number of levels bought. A value of 0 means the grog has not been spawned yet, and onClick
    /// treats that as the first purchase.
    /// </summary>
    public int currentLevel;

    public GameObject grogArea;

    /// <summary>
    /// When set, Update spawns the grog once on the next frame and then clears the flag.
    /// </summary>
    public bool spawnOnSave;

    GameObject player;

    GameObject GoldFormatter;

    /// <summary>
    /// Levels bought per click, set by MultibuyHandler; UpdateCost prices exactly this many levels.
    /// </summary>
    public int multiPlier;

    public bool discovered;
    public bool found;

    public double Upcost;

    public string title;
    public Text Title;

    public string description;
    public Text d;

    public Image thumbnail;

    // Start is called before the first frame update
    void Awake()
    {
        GoldFormatter = GameObject.Find("GoldHandler");
        grogArea = GameObject.Find("GrogArea");
        player = GameObject.Find("PlayerHandler");
    }

    void Start()
    {

        StartCoroutine("UpdatePrice");
    }

    IEnumerator UpdatePrice()
    {
        // The first price is computed 0.1 s after Start rather than in Start itself.
        yield return new WaitForSeconds(0.1f);
        UpdateCost();
        priceUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnOnSave)
        {

            grog = grogArea.GetComponent<SpawnGrog>().SpawnTheGrog(grog, this);
            desc.descFormatter();
            spawnOnSave = false;
        }

        if (!discovered)
        {

            if (player.GetComponent<PlayerHandler>().gold >= Upcost)
            {
                // Once revealed, discovered stays true, so the "???" branch does not run again
                // even if gold later drops.
                discover();
            }
            else
            {
                Title.text = "???";
                d.text = "???";
                thumbnail.color = Color.black;
            }
        }

        if (player.GetComponent<PlayerHandler>().gold >= Upcost)
        {
            gameObject.GetComponent<Image>().color = Color.yellow;
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.grey;
        }
    }

    public void discover()
    {
            Title.text = title;
            d.text = description;
            thumbnail.color = Color.white;
        discovered = true;
    }

    public void onClick()
    {
        // On the first purchase the spawn counts as one level, so only multiPlier-1 upgrades
        // follow; with multiPlier 10 the level goes from 0 to 10.
        if (currentLevel == 0)
        {
            if (player.GetComponent<PlayerHandler>().gold >= Upcost)
            {
                currentLevel++;
                grog = grogArea.GetComponent<SpawnGrog>().SpawnTheGrog(grog, this);

                player.GetComponent<PlayerHandler>().gold -= Upcost;
                if (multiPlier != 1)
                {
                    for(int i = 0; i<multiPlier-1; i++)
                    {
                        grog.GetComponent<Grog>().onUpgrade();
                        currentLevel++;
                    }
                }
                
                UpdateCost();
                priceUpdate();
                desc.descFormatter();

            }

        }
        else
        {
            if (player.GetComponent<PlayerHandler>().gold >= Upcost)
            {
                // Gold is charged before the upgrades, using the Upcost computed for the current
                // multiPlier.
                player.GetComponent<PlayerHandler>().gold -= Upcost;
                for(int i = 0; i<multiPlier; i++)
                {
                    grog.GetComponent<Grog>().onUpgrade();
                    currentLevel++;
                }
                
                UpdateCost();
                priceUpdate();
                desc.descFormatter();
            }
        }
    }

    /// <summary>
    /// Spawns the grog and marks it found without charging any gold.
    /// </summary>
    public void SpawnSpecialGrog()
    {
        currentLevel++;
        grog = grogArea.GetComponent<SpawnGrog>().SpawnTheGrog(grog, this);


        UpdateCost();
        priceUpdate();
        desc.descFormatter();

        found = true;
    }

    public void UpdateCost()
    {
        Upcost = 0;
        for(int i = 0; i<multiPlier; i++)
        {
            // Sums the cost of each level from currentLevel to currentLevel+multiPlier-1, where
            // each level costs cost times upgradeCostMult to that level. With cost 10, mult 1.5,
            // level 2 and multiPlier 2 the total is 10x2.25 + 10x3.375 = 56.25.
            Upcost += grog.GetComponent<Grog>().cost * Mathf.Pow((float)grog.GetComponent<Grog>().upgradeCostMult, currentLevel + i);
        }
    }

    public void priceUpdate()
    {
        // Writes the formatted price into the first Text found on this button or its children.
        GetComponentInChildren<Text>().text = GoldFormatter.GetComponent<GoldUpdater>().formatGold(Upcost);
    }
}
