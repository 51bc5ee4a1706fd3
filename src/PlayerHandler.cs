/*
 * Holds the player's totals and the arrays of world buttons, grog buttons and item slots, and
 * restores them from the save at start. If there is no save, it sets fresh defaults. With a save,
 * it copies each saved array index by index; slots beyond a shorter saved array get defaults, so
 * fewer saved entries still load. It then works out offline earnings from the time since the last
 * save and saves again every two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System;

public class PlayerHandler : MonoBehaviour
{

    public double ClickDamage;

    public double DPS;

    public double gold;

    /// <summary>
    /// Divisor applied to offline earnings. For example, 4 gives a quarter of DPS times the elapsed
    /// time.
    /// </summary>
    public double offlineReducer;

    public GameObject[] WorldsButton;

    public GameObject[] GrogsButton;

    public GameObject[] ItemSlots;

    public GameObject offlineMenu;

    SceneManager SM;


    // Start is called before the first frame update
    void Start()
    {
        // Loading runs before the save loop starts, and the first save happens two seconds later,
        // so the loaded state is not overwritten by defaults.
        LoadPlayer();


        StartCoroutine("SaveTheGame");
    }


    /// <summary>
    /// Loops forever. As a Unity coroutine, it stops only when this component's object is disabled
    /// or destroyed.
    /// </summary>
    IEnumerator SaveTheGame()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            SaveGame();
        }
    }

    public void SaveGame()
    {
        SaveSystem.SaveGame(this);
    }

    public void LoadPlayer()
    {
        SaveData data = SaveSystem.LoadSave();



        

        // A fresh game: all worlds start unbought with enemiesKilled at 1 except the first world,
        // which is bought. Every grog is at level 0, grogs not marked found are hidden, no items
        // are found, and gold starts at 1.
        if (data == null)
        {
            for(int i = 0; i < WorldsButton.Length; i++)
            {
                WorldsButton[i].GetComponent<WorldButtonBuy>().bought = false;
                WorldsButton[i].GetComponent<WorldButtonBuy>().world.enemiesKilled = 1;
            }
            WorldsButton[0].GetComponent<WorldButtonBuy>().bought = true;
            for(int i = 0; i < GrogsButton.Length; i++)
            {
                GrogsButton[i].GetComponent<ButtonGrog>().currentLevel = 0;
                GrogsButton[i].GetComponent<ButtonGrog>().spawnOnSave = false;

                if(GrogsButton[i].GetComponent<ButtonGrog>().found != true)
                {
                    GrogsButton[i].GetComponent<ButtonGrog>().ParentObject.SetActive(false);
                }


            }

            for(int i = 0; i < ItemSlots.Length; i++)
            {
                ItemSlots[i].GetComponent<GrogItem>().found = false;
            }
            gold = 1;
        }
        
        else
        {
            if (data.WorldBoughts != null)
            {
                for (int i = 0; i < data.WorldBoughts.Length; i++)
                {
                    WorldsButton[i].GetComponent<WorldButtonBuy>().bought = data.WorldBoughts[i];
                    // enemiesKilled is read with the same index as WorldBoughts, so the two saved
                    // arrays are expected to have matching lengths.
                    WorldsButton[i].GetComponent<WorldButtonBuy>().world.enemiesKilled = data.enemiesKilled[i];
                }

                // World buttons past the saved length, such as 5 buttons against 3 saved entries
                // (indices 3 and 4), are reset to unbought with enemiesKilled at 1.
                if (data.WorldBoughts.Length < WorldsButton.Length)
                {
                    for(int i = 0; i < WorldsButton.Length - data.WorldBoughts.Length; i++)
                    {
                        WorldsButton[i + data.WorldBoughts.Length].GetComponent<WorldButtonBuy>().bought = false;
                        WorldsButton[i + data.WorldBoughts.Length].GetComponent<WorldButtonBuy>().world.enemiesKilled = 1;
                    }
                }
            }

            else
            {
                for(int i = 0; i < WorldsButton.Length; i++)
                {
                    WorldsButton[i].GetComponent<WorldButtonBuy>().bought = false;
                    WorldsButton[i].GetComponent<WorldButtonBuy>().world.enemiesKilled = 1;
                }
            }


            if(data.GrogFound != null)
            {
                for (int i = 0; i < data.GrogFound.Length; i++)
                {
                    if (data.GrogFound[i])
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().found = true;
                        GrogsButton[i].GetComponent<ButtonGrog>().ParentObject.SetActive(true);
                    }
                    else
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().ParentObject.SetActive(false);
                    }
                }

                // Grog buttons beyond the saved list keep their existing found flag and are shown
                // or hidden by it, rather than being reset.
                if (data.GrogFound.Length < GrogsButton.Length)
                {
                    for (int i = 0; i < GrogsButton.Length - data.GrogFound.Length; i++)
                    {
                        ButtonGrog newGrog = GrogsButton[i + data.GrogFound.Length].GetComponent<ButtonGrog>();
                        newGrog.ParentObject.SetActive(newGrog.found);
                    }
                }
            }

            else
            {
                for(int i = 0;i < GrogsButton.Length; i++)
                {
                    if (GrogsButton[i].GetComponent<ButtonGrog>().found)
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().ParentObject.SetActive(true);
                    }

                    else
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().ParentObject.SetActive(false);
                    }
                }
            }

            if (data.GrogDiscovered != null)
            {
                // Levels and discovered flags are copied pairwise. A discovered grog also runs
                // discover(), and spawnOnSave is set only for a nonzero saved level.
                for (int i = 0; i < data.GrogLevel.Length; i++)
                {
                    GrogsButton[i].GetComponent<ButtonGrog>().discovered = data.GrogDiscovered[i];

                    if (data.GrogDiscovered[i])
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().discover();
                    }
                    GrogsButton[i].GetComponent<ButtonGrog>().currentLevel = data.GrogLevel[i];
                    if (data.GrogLevel[i] != 0)
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().spawnOnSave = true;
                    }

                    else
                    {
                        GrogsButton[i].GetComponent<ButtonGrog>().spawnOnSave = false;
                    }
                }

                if(data.GrogLevel.Length < GrogsButton.Length)
                {
                    for(int i = 0; i < GrogsButton.Length - data.GrogLevel.Length; i++)
                    {
                        GrogsButton[i + data.GrogLevel.Length].GetComponent<ButtonGrog>().currentLevel = 0;
                        GrogsButton[i + data.GrogLevel.Length].GetComponent<ButtonGrog>().spawnOnSave = false;
                    }
                }
            }


            else
            {
                for(int i = 0; i < GrogsButton.Length; i++)
                {
                    GrogsButton[i].GetComponent<ButtonGrog>().currentLevel = 0;
                    GrogsButton[i].GetComponent<ButtonGrog>().spawnOnSave = false;
                }
            }

            if(data.ItemsFound != null)
            {
                for(int i = 0; i < data.ItemsFound.Length; i++)
                {
                    ItemSlots[i].GetComponent<GrogItem>().found = data.ItemsFound[i];
                }

                if(data.ItemsFound.Length < ItemSlots.Length)
                {
                    for(int i = 0; i < ItemSlots.Length - data.ItemsFound.Length; i++)
                    {
                        ItemSlots[i + data.ItemsFound.Length].GetComponent<GrogItem>().found = false;
                    }
                }
            }

            else
            {
                for(int i = 0; i < ItemSlots.Length; i++)
                {
                    ItemSlots[i].GetComponent<GrogItem>().found = false;
                }
            }
            // Gold is stored as text and the time as the string form of a DateTime binary value;
            // the difference from now gives the time spent offline.
            gold = double.Parse(data.Gold);
            TimeSpan TimePass = DateTime.Now.Subtract(DateTime.FromBinary(Convert.ToInt64(data.currentTime)));

            // No offline reward is computed on a fresh game, since this only runs when save data
            // exists.
            StartCoroutine(CalculateSum(TimePass));
            
        }
    }

    /// <summary>
    /// Waits one second, so DPS is read a second after loading rather than at once. Elapsed time is
    /// capped at 86400 seconds (one day). For example, DPS 10 and reducer 4 give 9000 for one hour
    /// and 216000 for two days. The sum is passed to the offline menu, not added to gold here.
    /// </summary>
    IEnumerator CalculateSum(TimeSpan t)
    {
        yield return new WaitForSeconds(1);
        double sum = 0;
        if(t.TotalSeconds > 86400)
        {
            sum += (DPS * 86400 / offlineReducer);
        }

        else
        {
            sum += (DPS * t.TotalSeconds / offlineReducer);
        }

        offlineMenu.GetComponent<OfflineCalculate>().gold = sum;
        offlineMenu.SetActive(true);
    }


    /// <summary>
    /// After the save file is deleted, reloading the scene makes Start run again with no save,
    /// which takes the fresh-game path.
    /// </summary>
    public void DeleteData()
    {
        File.Delete(Application.persistentDataPath + "/game.grog");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
