/*
 * Holds one grog's damage and price settings. onUpgrade adds Damage to the grog's own
 * currentDamage and to the PlayerHandler's ClickDamage or DPS, so each upgrade raises the player's
 * total by Damage.
 */
using UnityEngine;

public class Grog : MonoBehaviour
{
    public bool Enabled;
    public enum GrogType { ClickDamage, Dps };
    public GrogType grogType;

    public double Damage;
    public double currentDamage;
    /// <summary>
    /// Price of level 0; ButtonGrog multiplies it by upgradeCostMult once per level.
    /// </summary>
    public double cost;

    public double upgradeCostMult;
    public void onUpgrade()
    {
        // If the component is disabled, currentDamage restarts from 0 and the component is enabled
        // before Damage is added.
        if (!enabled)
        {
            currentDamage = 0;
            enabled = true;
           
        }
        currentDamage += Damage;
      

        if (grogType == GrogType.ClickDamage)
        {
            GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>().ClickDamage = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>().ClickDamage + Damage;
        }
        else if (grogType == GrogType.Dps)
        {
            GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>().DPS = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>().DPS + Damage;
        }
    }
}
