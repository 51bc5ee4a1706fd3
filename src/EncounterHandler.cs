/*
 * Runs the fight against the current encounter and the moves between encounters and worlds. Each
 * frame it subtracts ClickDamage for new touches inside ClickArea and DPS scaled by frame time. At
 * zero Health it pays out, counts the kill, and brings in the next encounter or, for a boss,
 * starts the loot roll that later calls actuallydie. A world change waits for canDie, then
 * WorldButtonHit lays out transition screens that HalfWayHandler steps through. canDie gates
 * damage and death; Encounter.HalfWay or Encounter.OnDelete sets it back.
 */
using UnityEngine;

public class EncounterHandler : MonoBehaviour
{
   /// <summary>
   /// World that encounters and health values are drawn from; it is replaced by nextWorld when a
   /// transition reaches its last screen.
   /// </summary>
   public World currentWorld;
   public World nextWorld;

    /// <summary>
    /// Transition screen prefabs indexed by world index: transitions[k] sits between world k and
    /// world k+1.
    /// </summary>
    public GameObject[] transitions;

    /// <summary>
    /// Screens of the running world transition in display order; the last slot holds the arriving
    /// encounter.
    /// </summary>
    public GameObject[] currentScreens;
    public Camera cam;

    public GameObject encArea;
    public GameObject currentEncounter;
    public GameObject nextEncounter;

    RectTransform clickArea;

    PlayerHandler player;

    public GameObject LootRoller;

    /// <summary>
    /// Health left on the current encounter; when an encounter arrives, MaxHealth is its starting
    /// value and Gold, the kill payout, is set equal to it.
    /// </summary>
    public double Health;
    public double MaxHealth;
    public double Gold;

    /// <summary>
    /// A pending world change from WorldSwap, held until canDie allows it.
    /// </summary>
    private bool WantToSwapWorlds;
    public bool InTransition;

    public bool WorldSwapHit;


    /// <summary>
    /// Index in currentScreens of the screen most recently moved in.
    /// </summary>
    int repetitions;

    bool onStart;

    void Awake()
    {
        player = GameObject.Find("PlayerHandler").GetComponent<PlayerHandler>();
        currentWorld.currentWorld = true;
        // Passing true brings in the first encounter without playing MoveOut on a previous one.
        moveEncounters(true);
        onStart = true;
    }

    public bool canDie = true;

    // Update is called once per frame
    void Update()
    {
        if (onStart)
        {
            // Health grows with the square root of kills, and bossMult scales only that growth
            // term, not baseHealth. With base 10, worldMult 5 and 16 kills, health is 10 + 5x4 =
            // 30; a boss with bossMult 3 gets 10 + 5x4x3 = 70.
            if (!currentEncounter.GetComponent<Encounter>().Boss)
            {
                MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled);
                Health = MaxHealth;
            }
            else
            {
                MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled) * currentWorld.bossMult;
                Health = MaxHealth;
            }
            
            // The kill reward equals the encounter's starting health.
            Gold = Health;
            canDie = true;
            onStart = false;
        }
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {

                // Only touches that begin this frame count, so a held finger hits once. Each such
                // touch inside ClickArea, which is looked up by name per touch, deals ClickDamage.
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (RectTransformUtility.RectangleContainsScreenPoint(GameObject.Find("ClickArea").GetComponent<RectTransform>(), Input.GetTouch(i).position, cam))
                    {
                        Health -= player.ClickDamage;
                    }
                }
            }
        }


        if (WantToSwapWorlds)
        {
            // Clearing canDie here stops DPS and death for the whole transition, until
            // Encounter.HalfWay sets it again.
            if (canDie)
            {
                WantToSwapWorlds = false;
                canDie = false;
                WorldButtonHit();
            }

        }


        if (canDie)
        {
            // DPS is applied per second by scaling it with the frame time.
            Health -= Time.deltaTime * player.DPS;
        }






        // canDie is cleared before die() so a kill is paid only once; it stays false until
        // Encounter.OnDelete restores it.
        if (Health <= 0 && canDie)
        {
            canDie = false;

            die();
        }
    }

    /// <summary>
    /// Picks a random encounter from currentWorld, calling itself again while randomChooser returns
    /// null. It places an instance in encArea and plays MoveIn on it, plus MoveOut on the old one
    /// unless start is true. The new instance becomes current, and its health and reward are reset
    /// from the world's formula.
    /// </summary>
    public void moveEncounters(bool start)
    {
        nextEncounter = currentWorld.randomChooser();
        if (nextEncounter == null)
        {
            moveEncounters(start);
            return;
        }
        GameObject newEncounter = Instantiate(nextEncounter);
        // SetParent keeps the world transform by default, so offsets, scale and z are reset
        // afterwards; zero offsets put all four edges on the anchors.
        newEncounter.GetComponent<RectTransform>().SetParent(encArea.GetComponent<RectTransform>());
        newEncounter.GetComponent<RectTransform>().offsetMax = new Vector2(newEncounter.GetComponent<RectTransform>().offsetMax.x, 0f);
        newEncounter.GetComponent<RectTransform>().offsetMin = new Vector2(newEncounter.GetComponent<RectTransform>().offsetMin.x, 0f);
        newEncounter.GetComponent<RectTransform>().offsetMax = new Vector2(0f, newEncounter.GetComponent<RectTransform>().offsetMax.y);
        newEncounter.GetComponent<RectTransform>().offsetMin = new Vector2(0f, newEncounter.GetComponent<RectTransform>().offsetMin.y);
        newEncounter.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        newEncounter.GetComponent<RectTransform>().localPosition = new Vector3(newEncounter.GetComponent<RectTransform>().localPosition.x, newEncounter.GetComponent<RectTransform>().localPosition.y, 0);
        // From here on nextEncounter refers to the instance, not the prefab.
        nextEncounter = newEncounter;

        nextEncounter.GetComponent<Animator>().SetTrigger("MoveIn");
        if (!start)
        {
            currentEncounter.GetComponent<Animator>().SetTrigger("MoveOut");
        }
        currentEncounter = nextEncounter;
        if (!currentEncounter.GetComponent<Encounter>().Boss)
        {
            MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled);
            Health = MaxHealth;
        }
        else
        {
            MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled)*currentWorld.bossMult;
            Health = MaxHealth;
        }
        Gold = Health;
    }

    /// <summary>
    /// Only records the request; Update starts the transition once canDie is true.
    /// </summary>
    public void WorldSwap()
    {
        WantToSwapWorlds = true;
        WorldSwapHit = true;
    }

    /// <summary>
    /// Fills currentScreens with one transition screen per world step plus the arriving encounter.
    /// It then moves the current encounter out and the first screen in.
    /// </summary>
    public void WorldButtonHit()
    {
       
        InTransition = true;
        //Create the currentScreens Array and Empty it
        repetitions = 0;
        // Going up from world 1 to 3 gives three slots: transitions[1], transitions[2], then the
        // encounter. Going down from 3 to 1 uses transitions[2] then transitions[1], mirrored with
        // an x scale of -1. When both indices are equal, the else branch runs with a single slot,
        // and only the new encounter moves in.
        if(currentWorld.worldIndex < nextWorld.worldIndex)
        {
            currentScreens = new GameObject[nextWorld.worldIndex - currentWorld.worldIndex + 1];
            //Empty the Array
            for (int i = 0; i < currentScreens.Length; i++)
            {
                currentScreens[i] = null;
            }
            //Spawn in all necessary transition Screens 

            for (int i = 0; i < nextWorld.worldIndex - currentWorld.worldIndex; i++)
            {
                currentScreens[i] = SpawnObject(transitions[currentWorld.worldIndex + i]);

            }

            //Spawn in Encounter From NextWorld
            nextEncounter = nextWorld.randomChooser();
            // Draws again whenever randomChooser returns null.
            while (nextEncounter == null)
            {
                nextEncounter = nextWorld.randomChooser();
            }
            currentScreens[currentScreens.Length - 1] = SpawnObject(nextEncounter);

        }
        else
        {
            currentScreens = new GameObject[currentWorld.worldIndex - nextWorld.worldIndex + 1];
            //Empty the Array
            for (int i = 0; i < currentScreens.Length; i++)
            {
                currentScreens[i] = null;
            }
            //Spawn in all necessary transition Screens 

            for (int i = 0; i < currentWorld.worldIndex - nextWorld.worldIndex; i++)
            {
                currentScreens[i] = SpawnObject(transitions[currentWorld.worldIndex - 1 - i]);
                currentScreens[i].GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
            }

            //Spawn in Encounter From NextWorld
            nextEncounter = nextWorld.randomChooser();
            while (nextEncounter == null)
            {
                nextEncounter = nextWorld.randomChooser();
            }
            currentScreens[currentScreens.Length - 1] = SpawnObject(nextEncounter);

        }
        
        //Have the currentEncounter MoveOut and the currentScreen[0] MoveIn
        currentEncounter.GetComponent<Animator>().SetTrigger("MoveOut");
        currentScreens[0].GetComponent<Animator>().SetTrigger("MoveIn");

    }
    /// <summary>
    /// Each call advances one step: it moves in currentScreens[repetitions+1] and moves out the
    /// screen before it. WorldButtonHit must have run first, because it resets repetitions to 0.
    /// </summary>
    public void HalfWayHandler()
    {
        repetitions++;
        currentScreens[repetitions].GetComponent<Animator>().SetTrigger("MoveIn");
        currentScreens[repetitions - 1].GetComponent<Animator>().SetTrigger("MoveOut");
        // The last slot is identified by reference. Reaching it makes that encounter current,
        // switches currentWorld to nextWorld, sets nextWorld to null and recomputes health with
        // the new world's values.
        if (currentScreens[repetitions] == currentScreens[currentScreens.Length - 1])
        {
            currentEncounter = currentScreens[repetitions];
            currentWorld = nextWorld;
            nextWorld = null;

            if (!currentEncounter.GetComponent<Encounter>().Boss)
            {
                MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled);
                Health = MaxHealth;
            }
            else
            {
                MaxHealth = currentWorld.baseHealth + currentWorld.worldMult * Mathf.Sqrt(currentWorld.enemiesKilled) * currentWorld.bossMult;
                Health = MaxHealth;
            }

            Gold = Health;

            

        }


    }



    /// <summary>
    /// Same placement as moveEncounters but without animation: an instance under encArea with zero
    /// offsets, unit scale and z of 0.
    /// </summary>
    public GameObject SpawnObject(GameObject obj)
    {
        GameObject newObject = Instantiate(obj);
        newObject.GetComponent<RectTransform>().SetParent(encArea.GetComponent<RectTransform>());
        newObject.GetComponent<RectTransform>().offsetMax = new Vector2(newObject.GetComponent<RectTransform>().offsetMax.x, 0f);
        newObject.GetComponent<RectTransform>().offsetMin = new Vector2(newObject.GetComponent<RectTransform>().offsetMin.x, 0f);
        newObject.GetComponent<RectTransform>().offsetMax = new Vector2(0f, newObject.GetComponent<RectTransform>().offsetMax.y);
        newObject.GetComponent<RectTransform>().offsetMin = new Vector2(0f, newObject.GetComponent<RectTransform>().offsetMin.y);
        newObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        newObject.GetComponent<RectTransform>().localPosition = new Vector3(newObject.GetComponent<RectTransform>().localPosition.x, newObject.GetComponent<RectTransform>().localPosition.y, 0);
        return newObject;

    }
    public void die()
    {
        // Pays Gold times MoneyMult, so Gold 30 with MoneyMult 2 adds 60. The kill is counted
        // before the next health is computed, which makes each following encounter stronger.
        player.gold += Gold*currentWorld.MoneyMult;

        currentWorld.enemiesKilled += 1;
        if (currentEncounter.GetComponent<Encounter>().Boss)
        {
            // A boss opens the loot roller instead; LootScrollerAnim.giveReward calls actuallydie
            // once the reward is given, so the next encounter waits for that.
            LootRoller.SetActive(true);
            LootRoller.GetComponentInChildren<LootScrollerAnim>().updateSlots(currentEncounter.GetComponent<Encounter>().loots, currentEncounter.GetComponent<Encounter>().lootChances);
        }
        else
        {
            actuallydie();
        }
       
    }
    /// <summary>
    /// Brings in the next encounter and plays MoveOut on the current one.
    /// </summary>
    public void actuallydie()
    {
        moveEncounters(false);
    }

}
