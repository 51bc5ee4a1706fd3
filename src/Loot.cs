/*
 * Holds one reward and applies it when giveLoot runs. For the two grog types, it finds the grog
 * button at Index in PlayerHandler and either spawns that grog or raises its level by amount, then
 * refreshes the button's cost, price and description and resets the multibuy selection. For items,
 * it only flags the slot as found. Every call looks up PlayerHandler by name again rather than
 * caching it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loot : MonoBehaviour
{
    public Sprite image;
    /// <summary>
    /// Position in PlayerHandler.GrogsButton for the grog types, and in PlayerHandler.ItemSlots for
    /// Item, so it must be within the length of whichever array the type uses.
    /// </summary>
    public int Index;

    private GameObject PH;



    public LootType LT;

    /// <summary>
    /// The number of levels added when the grog already has a level; zero or less adds none but
    /// still refreshes the cost and text.
    /// </summary>
    public int amount;
    public enum LootType
    {
        Grog,
        GrogUpgrader,
        Item
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Grog and GrogUpgrader differ only in that Grog also makes the button's parent visible. At
    /// level 0 both spawn the grog instead of adding levels, so amount is ignored. Item marks the
    /// item slot at Index in PlayerHandler.ItemSlots found.
    /// </summary>
    public void giveLoot()
    {

        if(LT == LootType.Grog)
        {
            PH = GameObject.Find("PlayerHandler");
            PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().ParentObject.SetActive(true);
           
            if(PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().currentLevel == 0)
            {
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().SpawnSpecialGrog();
            }
            else
            {
                // Each pass upgrades the live grog object once and raises the button's level by
                // one, so the two stay in step. For example, amount 3 at level 5 calls onUpgrade
                // three times and ends at level 8.
                for (int i = 0; i < amount; i++)
                {
                    PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().grog.GetComponent<Grog>().onUpgrade();
                    PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().currentLevel += 1;
                }

                // The cost, price and description are recomputed only after all levels are added,
                // so they reflect the final level.
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().UpdateCost();
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().priceUpdate();
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().desc.descFormatter();
            }

            // The multibuy selection is set back to its single-purchase option after every grog
            // reward, whichever branch ran.
            GameObject.Find("MultiBuy").GetComponent<MultibuyHandler>().X1ButtonHit();
        }

        if(LT == LootType.GrogUpgrader)
        {
            PH = GameObject.Find("PlayerHandler");
            if (PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().currentLevel == 0)
            {
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().SpawnSpecialGrog();
            }
            else
            {
                for (int i = 0; i < amount; i++)
                {
                    PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().grog.GetComponent<Grog>().onUpgrade();
                    PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().currentLevel += 1;
                }

                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().UpdateCost();
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().priceUpdate();
                PH.GetComponent<PlayerHandler>().GrogsButton[Index].GetComponent<ButtonGrog>().desc.descFormatter();
            }

            GameObject.Find("MultiBuy").GetComponent<MultibuyHandler>().X1ButtonHit();
        }

        if(LT == LootType.Item)
        {
            PH = GameObject.Find("PlayerHandler");
            // Item loot only sets the found flag; nothing else is refreshed here.
            PH.GetComponent<PlayerHandler>().ItemSlots[Index].GetComponent<GrogItem>().found = true;
        }
    }
}
