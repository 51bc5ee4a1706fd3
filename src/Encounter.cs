/*
 * Per-encounter component that carries boss status and loot tables. It hands control flags back to
 * EncounterHandler, which it looks up by name on each call.
 */
using UnityEngine;

public class Encounter : MonoBehaviour
{
    public bool CurrentStage;
    
    public bool Boss;
    /// <summary>
    /// Parallel to loots; both are passed to LootScrollerAnim.updateSlots, where these values serve
    /// as cumulative roll thresholds.
    /// </summary>
    public int[] lootChances;
    public Loot[] loots;


    /// <summary>
    /// Ends a world transition. Only while InTransition is set, it clears that flag and
    /// WorldSwapHit and lets the current encounter take damage and die again.
    /// </summary>
    public void HalfWay()
    {
        if(GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().InTransition)
        {
            GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().InTransition = false;
            GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().canDie = true;
            GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().WorldSwapHit = false;
        }

    }

    public void OnDelete()
    {
        // Outside a transition, removing the encounter re-enables dying, which EncounterHandler
        // switched off when the kill happened.
        if (!GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().InTransition)
        {
            GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().canDie = true;
        }
        Destroy(gameObject);
    }
}
