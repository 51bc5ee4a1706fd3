/*
 * Fills the slots of the boss loot roller with random loot and plays its Roll animation, and
 * mirrors scrollValue into the ScrollRect every frame. When a slot is chosen, it gives that slot's
 * loot, plays Unroll, tells EncounterHandler to bring in the next encounter and hides parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootScrollerAnim : MonoBehaviour
{
    // Start is called before the first frame update
    public float scrollValue;
    private ScrollRect SR;
    public GameObject parent;

    public GameObject[] slots;

    void Start()
    {
        SR = gameObject.GetComponent<ScrollRect>();
    }

    // Update is called once per frame
    void Update()
    {
        // Whatever sets scrollValue, from 0 to 1, drives the horizontal scroll position.
        SR.horizontalNormalizedPosition = scrollValue;
    }

    private void slotSelector()
    {
        // Chooses the slot whose world x position is closest to zero.
        GameObject closestSlot = slots[0];

        foreach (GameObject slot in slots)
        {
            if(Mathf.Abs(slot.GetComponent<RectTransform>().position.x)<Mathf.Abs(closestSlot.GetComponent<RectTransform>().position.x))
            {
                closestSlot = slot;
            }
        }

        giveReward(closestSlot);
    }

    private void giveReward(GameObject center)
    {
        Debug.Log(center.name);
        center.GetComponent<SlotImageHolder>().loot.giveLoot();

        gameObject.GetComponent<Animator>().SetTrigger("Unroll");

        GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().actuallydie();
        parent.SetActive(false);
    }

    public void updateSlots(Loot[] loot, int[] chances)
    {
        for(int i = 0; i<slots.Length; i++)
        {
            // Each slot rolls 1 to 1000, since the int upper bound is exclusive, and takes the
            // first loot whose chance exceeds the roll. The chances are therefore cumulative and
            // ascending: with {500, 900, 1001}, rolls 1-499 give loot[0], 500-899 give loot[1] and
            // 900-1000 give loot[2]. A roll that no threshold exceeds leaves the slot as it was.
            int ranNum = UnityEngine.Random.Range(1,1001);
            for(int j = 0; j<chances.Length; j++)
            {
                if(ranNum < chances[j])
                {
                    slots[i].GetComponent<SlotImageHolder>().im.sprite = loot[j].image;
                    slots[i].GetComponent<SlotImageHolder>().loot = loot[j];
                    break;
                }
            }
        }

        gameObject.GetComponent<Animator>().SetTrigger("Roll");
    }


}
