/*
 * Runs one world's button in the world menu: each frame it recolours and relabels the button from
 * the player's gold and whether the world is bought. A click buys the world or swaps to it. The
 * button stays disabled while the encounter handler's WorldSwapHit is set, which blocks clicks
 * during a swap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WorldButtonBuy : MonoBehaviour
{

    public World world;

    private GameObject EH;

    private GameObject player;

    public bool bought;

    private GameObject GoldFormatter;

    public GameObject TheImage;

    Text texty;
    // Start is called before the first frame update
    void Start()
    {
        EH = GameObject.Find("EncounterHandler");
        player = GameObject.Find("PlayerHandler");
        GoldFormatter = GameObject.Find("GoldHandler");
        texty = GetComponentInChildren<Text>();
        // The label shows the world's cost until the world is bought; after that, Update replaces
        // it with "Swap" or "Selected".
        texty.text = GoldFormatter.GetComponent<GoldUpdater>().formatGold(world.worldCost);
    }

    // Update is called once per frame
    void Update()
    {


        if (EH.GetComponent<EncounterHandler>().WorldSwapHit == false)
        {

            this.gameObject.GetComponent<Button>().interactable = true;
            if (bought == false)
            {
                // An unbought world shows yellow when gold covers the cost and grey otherwise, but
                // the button stays clickable either way.
                if (player.GetComponent<PlayerHandler>().gold >= world.worldCost)
                {
                    this.gameObject.GetComponent<Image>().color = Color.yellow;
                }

                else
                {
                    this.gameObject.GetComponent<Image>().color = Color.grey;
                }
            }

            else
            {
                texty.alignment = TextAnchor.MiddleCenter;
                if (world.currentWorld != true)
                {
                    this.gameObject.GetComponent<Button>().interactable = true;
                    this.gameObject.GetComponent<Image>().color = Color.yellow;
                    texty.text = "Swap";
                }
                else
                {
                    this.gameObject.GetComponent<Button>().interactable = false;
                    this.gameObject.GetComponent<Image>().color = Color.grey;
                    texty.text = "Selected";
                }
            }
        }



        else
        {
            this.gameObject.GetComponent<Button>().interactable = false;
        }
        
    }

    public void OnClick()
    {
        if (bought == false)
        {
            // Buying needs gold at least equal to the cost, takes off exactly that cost and hides
            // TheImage. A click without enough gold changes nothing.
            if (player.GetComponent<PlayerHandler>().gold >= world.worldCost)
            {
                bought = true;
                TheImage.SetActive(false);
                player.GetComponent<PlayerHandler>().gold -= world.worldCost;

            }
        }

        else
        {
            if (world.currentWorld)
            {
                this.gameObject.GetComponent<Button>().interactable = false;
            }
            else
            {
                // The old world's flag is cleared before the new world's is set, nextWorld is
                // stored, and then WorldSwap runs, so the handler sees both worlds when it swaps.
                EH.GetComponent<EncounterHandler>().currentWorld.currentWorld = false;

                EH.GetComponent<EncounterHandler>().nextWorld = world;

                world.currentWorld = true;
                EH.GetComponent<EncounterHandler>().WorldSwap();
            }
        }


    }
}
