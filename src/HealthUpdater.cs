/*
 * Each frame, drives a health slider and its "current / max" label from the encounter handler,
 * formatting both numbers through the gold formatter. Only the encounter assigned to this bar
 * shows live health; any other encounter empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUpdater : MonoBehaviour
{
    public GameObject encounter;

    private EncounterHandler EH;

    private GoldUpdater GU;

    private string maxHPFormatted;

    void Awake()
    {
        EH = GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>();
        GU = GameObject.Find("GoldHandler").GetComponent<GoldUpdater>();
    }

    // Update is called once per frame
    void Update()
    {
        if(EH.currentEncounter == encounter)
        {
            // The max is set before the value because a Slider clamps its value to its current
            // range, so a value above the old max would be cut down.
            this.gameObject.GetComponent<Slider>().maxValue = (float)EH.MaxHealth;
            this.gameObject.GetComponentInChildren<Text>().text = GU.formatGold(EH.Health) + " / " + GU.formatGold(EH.MaxHealth);
            this.gameObject.GetComponent<Slider>().value = (float)EH.Health;
        }
        else
        { 
            this.gameObject.GetComponentInChildren<Text>().text = "0"+ " / " + GU.formatGold(EH.MaxHealth);
            this.gameObject.GetComponent<Slider>().value = 0;
        }
    }
}
