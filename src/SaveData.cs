/*
 * Serializable snapshot of progress taken from a PlayerHandler. It records each world's bought
 * flag and kill count, each grog button's level, discovered and found flags, each item slot's
 * found flag, and gold and the save time as strings. Each array follows the order of
 * PH.WorldsButton, PH.GrogsButton or PH.ItemSlots, so restoring must use the same order. ToString
 * lists the values as readable text.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData
{
    public bool[] WorldBoughts;
    public int[] enemiesKilled;
    
    public int[] GrogLevel;
    public bool[] GrogDiscovered;
    public bool[] GrogFound;
    public bool[] ItemsFound;
    public string Gold;
    /// <summary>
    /// Holds DateTime.ToBinary as text; passing the parsed long to DateTime.FromBinary gives back
    /// the time, including its Kind.
    /// </summary>
    public string currentTime;

    public SaveData(PlayerHandler PH)
    {
        WorldBoughts = new bool[PH.WorldsButton.Length];
        enemiesKilled = new int[PH.WorldsButton.Length];
        GrogLevel = new int[PH.GrogsButton.Length];
        GrogDiscovered = new bool[PH.GrogsButton.Length];
        GrogFound = new bool[PH.GrogsButton.Length];
        ItemsFound = new bool[PH.ItemSlots.Length];

        for(int i = 0; i<PH.WorldsButton.Length; i++)
        {
            WorldBoughts[i] = PH.WorldsButton[i].GetComponent<WorldButtonBuy>().bought;
            enemiesKilled[i] = PH.WorldsButton[i].GetComponent<WorldButtonBuy>().world.enemiesKilled;
        }

        for (int i = 0; i < PH.GrogsButton.Length; i++)
        {
            GrogLevel[i] = PH.GrogsButton[i].GetComponent<ButtonGrog>().currentLevel;
            GrogDiscovered[i] = PH.GrogsButton[i].GetComponent<ButtonGrog>().discovered;
            GrogFound[i] = PH.GrogsButton[i].GetComponent<ButtonGrog>().found;
        }

        for(int i = 0; i<PH.ItemSlots.Length; i++)
        {
            ItemsFound[i] = PH.ItemSlots[i].GetComponent<GrogItem>().found;
        }

        Gold = PH.gold.ToString();
        currentTime = System.DateTime.Now.ToBinary().ToString();
    }

    public override string ToString()
    {
        string saveValues = "";
        // Labels are followed directly by their values with no separator, and each grog line reads
        // like "3 True False" for level, discovered and found.
        saveValues += "CurrentTime" + currentTime;
        saveValues += "\nGold" + Gold;
        saveValues += "\nGrogs\n";

        for (int i = 0; i < GrogLevel.Length; i++)
        {
            saveValues += "\n" + GrogLevel[i].ToString()
                + " " + GrogDiscovered[i].ToString()
                + " " + GrogFound[i].ToString();
        }

        saveValues += "\nWorlds\n";

        for (int i = 0; i<WorldBoughts.Length; i++)
        {
            saveValues += "\n" + WorldBoughts[i].ToString()
                + " " + enemiesKilled[i].ToString();
        }

        return saveValues;
    }
}
