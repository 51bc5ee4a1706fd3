/*
 * Builds the whole scene by hand and returns nothing; Host.Start hands this method to SceneManager
 * as its scene builder. Every object is made through Make, which parents it and places it relative
 * to its parent. Scripts are wired by assigning their fields straight after AddComponent, so the
 * order here is the order in which references come to exist. Templates built under the inactive
 * holder share arrays such as loots, while the panels, menu, loot roller and offline panel on the
 * canvas point at each other through the fields set below.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene from the project's classes, as the Unity editor's scene would hold
/// it: the objects the scripts find by name, five worlds, the shop, the world buttons, the item
/// slots, the loot roller, the offline panel, the menu tabs and the music. Prefabs sit under an
/// inactive holder, so they are never found or updated. The canvas is centred on (0, 0).
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        GameObject canvas = Make("Canvas", null, 0, 0, 1000, 2000);
        // Made inactive before anything is parented under it, so every template added later is
        // inactive too, because activeInHierarchy also checks each parent.
        GameObject prefabs = Make("Prefabs", null, 0, 0, 0, 0);
        prefabs.SetActive(false);

        PlayerHandler player = Make("PlayerHandler", canvas, 0, 0, 0, 0).AddComponent<PlayerHandler>();
        player.ClickDamage = 1;
        player.offlineReducer = 2;
        // Label returns the Text, so GoldUpdater goes onto the label's own object, next to that
        // Text.
        Label("GoldHandler", canvas).gameObject.AddComponent<GoldUpdater>();
        // Host.Tap touches the centre of this area, which is (0, 500) because the canvas sits at
        // the origin.
        Make("ClickArea", canvas, 0, 500, 1000, 800);
        GameObject encounterArea = Make("EncounterArea", canvas, 0, 500, 1000, 800);
        Make("GrogArea", canvas, 0, 0, 1000, 200).AddComponent<SpawnGrog>();

        // One array that every encounter below shares. Index 3 here is also Knight's position in
        // the shop arrays further down.
        Loot[] loots =
        {
            MakeLoot("LootNewGrog", prefabs, Loot.LootType.Grog, 3, 1),
            MakeLoot("LootGrogLevels", prefabs, Loot.LootType.GrogUpgrader, 0, 5),
            MakeLoot("LootItem", prefabs, Loot.LootType.Item, 0, 1)
        };
        // The length of this array sets the number of worlds (five), of transitions, of world
        // buttons and of songs.
        double[] worldCosts = { 0, 50, 150, 400, 1000 };
        World[] worlds = new World[worldCosts.Length];
        for (int i = 0; i < worlds.Length; i++)
        {
            worlds[i] = Make("World" + i, canvas, 0, 0, 0, 0).AddComponent<World>();
            worlds[i].worldIndex = i;
            worlds[i].worldCost = worldCosts[i];
            // For example, i = 2 gives baseHealth 30, worldMult 15, MoneyMult 3 and worldCost 150.
            worlds[i].baseHealth = 10 * (i + 1);
            worlds[i].worldMult = 5 * (i + 1);
            worlds[i].MoneyMult = i + 1;
            worlds[i].bossMult = 3;
            worlds[i].enemiesKilled = 1;
            worlds[i].RNGWeight = new double[] { 800, 1001 };
            // Each world gets its own pair of encounter templates, named by index such as Enemy2
            // and Boss2, and both carry the shared loots.
            worlds[i].encounters = new[] { MakeEncounter("Enemy" + i, prefabs, false, loots), MakeEncounter("Boss" + i, prefabs, true, loots) };
        }
        // One fewer than the worlds, so four transitions for five worlds.
        GameObject[] transitions = new GameObject[worlds.Length - 1];
        for (int i = 0; i < transitions.Length; i++)
        {
            transitions[i] = Make("Transition" + i, prefabs, 0, 0, 1000, 800);
            transitions[i].AddComponent<Transition>();
            // Both triggers go on one Animator; each one calls its function on this object's
            // behaviours one second after it fires.
            Animate(transitions[i], "MoveIn", 1, "HalfWay");
            Animate(transitions[i], "MoveOut", 1, "OnDelete");
        }

        GameObject lootRoller = Make("LootRoller", canvas, 0, 0, 1000, 300);
        EncounterHandler encounterHandler = Make("EncounterHandler", canvas, 0, 0, 0, 0).AddComponent<EncounterHandler>();
        encounterHandler.currentWorld = worlds[0];
        encounterHandler.transitions = transitions;
        encounterHandler.encArea = encounterArea;
        encounterHandler.LootRoller = lootRoller;

        MultibuyHandler multiBuy = Make("MultiBuy", canvas, 0, -100, 0, 0).AddComponent<MultibuyHandler>();
        // The presses are bound to this multiBuy instance, so it has to exist before its buttons
        // are made.
        multiBuy.buttons = new[]
        {
            MakeButton("x1", multiBuy.gameObject, multiBuy.X1ButtonHit),
            MakeButton("x10", multiBuy.gameObject, multiBuy.X10ButtonHit),
            MakeButton("x100", multiBuy.gameObject, multiBuy.X100ButtonHit),
            MakeButton("xMax", multiBuy.gameObject, multiBuy.XMaxButtonHit)
        };

        GameObject shop = Make("ShopPanel", canvas, 0, -600, 1000, 800);
        GameObject shopContent = Grid("ShopContent", shop, canvas, 1, 8, true, true);
        // Parallel arrays read with the same index. The loop runs to titles.Length, so any shorter
        // array throws; i = 2 gives Mage, Dps, damage 5 and cost 150.
        string[] titles = { "Clubber", "Archer", "Mage", "Knight" };
        string[] descriptions = { "Hits harder with every tap", "Shoots on his own", "Burns everything in sight", "Only a boss knows where he is" };
        Grog.GrogType[] types = { Grog.GrogType.ClickDamage, Grog.GrogType.Dps, Grog.GrogType.Dps, Grog.GrogType.ClickDamage };
        double[] damages = { 1, 1, 5, 10 };
        double[] costs = { 10, 20, 150, 500 };
        player.GrogsButton = new GameObject[titles.Length];
        for (int i = 0; i < titles.Length; i++)
        {
            Grog grog = Make(titles[i], prefabs, 0, 0, 80, 80).AddComponent<Grog>();
            grog.grogType = types[i];
            grog.Damage = damages[i];
            grog.cost = costs[i];
            grog.upgradeCostMult = 1.5;

            GameObject row = Make("Grog" + i + "Row", shopContent, 0, 0, 0, 0);
            GameObject button = MakeButton("Grog" + i, row, null);
            ButtonGrog buttonGrog = button.AddComponent<ButtonGrog>();
            button.GetComponent<Button>().onClick = buttonGrog.onClick;
            Label("Grog" + i + "Price", button);
            buttonGrog.grog = grog.gameObject;
            buttonGrog.ParentObject = row;
            buttonGrog.multiPlier = 1;
            // True for the first three grogs and false for Knight.
            buttonGrog.found = i < 3;
            buttonGrog.title = titles[i];
            buttonGrog.description = descriptions[i];
            buttonGrog.Title = Label("Grog" + i + "Title", row);
            buttonGrog.d = Label("Grog" + i + "Description", row);
            buttonGrog.desc = Label("Grog" + i + "Damage", row).gameObject.AddComponent<GrogDesc>();
            buttonGrog.desc.thisButton = buttonGrog;
            buttonGrog.thumbnail = Make("Grog" + i + "Thumbnail", row, 0, 0, 0, 0).AddComponent<Image>();
            player.GrogsButton[i] = button;
        }

        GameObject worldPanel = Make("WorldPanel", canvas, 0, -600, 1000, 800);
        GameObject worldContent = Grid("WorldContent", worldPanel, canvas, 5, 1600, true, false);
        player.WorldsButton = new GameObject[worlds.Length];
        for (int i = 0; i < worlds.Length; i++)
        {
            GameObject button = MakeButton("World" + i + "Button", worldContent, null);
            WorldButtonBuy buy = button.AddComponent<WorldButtonBuy>();
            button.GetComponent<Button>().onClick = buy.OnClick;
            Label("World" + i + "Price", button);
            buy.world = worlds[i];
            // A lock image on every button except world 0, whose cost is 0.
            buy.TheImage = Make("World" + i + "Lock", button, 0, 0, 0, 0);
            buy.TheImage.AddComponent<Image>();
            buy.TheImage.SetActive(i > 0);
            player.WorldsButton[i] = button;
        }

        GameObject itemPanel = Make("ItemPanel", canvas, 0, -600, 1000, 800);
        GameObject itemContent = Grid("ItemContent", itemPanel, canvas, 4, 4, true, true);
        // Three slots, and each one carries an Image, an Item and a GrogItem.
        player.ItemSlots = new GameObject[3];
        for (int i = 0; i < player.ItemSlots.Length; i++)
        {
            player.ItemSlots[i] = Make("Item" + i, itemContent, 0, 0, 0, 0);
            player.ItemSlots[i].AddComponent<Image>();
            player.ItemSlots[i].AddComponent<Item>();
            player.ItemSlots[i].AddComponent<GrogItem>();
        }

        GameObject settingsPanel = Make("SettingsPanel", canvas, 0, -600, 1000, 800);
        MakeButton("DeleteData", settingsPanel, player.DeleteData);

        // The canvas's bottom edge is at -1000, so this bar, 100 tall and centred at -950, spans
        // -1000 to -900.
        MenuButtonManager menu = Make("Menu", canvas, 0, -950, 1000, 100).AddComponent<MenuButtonManager>();
        menu.buttons = new[]
        {
            MakeButton("Shop", menu.gameObject, menu.ShopButtonHit),
            MakeButton("World", menu.gameObject, menu.WorldButtonHit),
            MakeButton("Item", menu.gameObject, menu.ItemButtonHit),
            MakeButton("Settings", menu.gameObject, menu.SettingsButtonHit)
        };
        menu.ShopObjects = shop;
        menu.WorldObjects = worldPanel;
        menu.ItemObjects = itemPanel;
        menu.SettingsObjects = settingsPanel;
        // The shop panel stays active, so it is the only one of the four menu panels showing at
        // the start.
        worldPanel.SetActive(false);
        itemPanel.SetActive(false);
        settingsPanel.SetActive(false);

        GameObject scroller = Make("LootScroller", lootRoller, 0, 0, 1000, 300);
        scroller.AddComponent<ScrollRect>();
        Animate(scroller, "Roll", 2, "slotSelector");
        LootScrollerAnim scrollerAnim = scroller.AddComponent<LootScrollerAnim>();
        scrollerAnim.parent = lootRoller;
        // With zero sizes and no flags, LootBoxUpdater is added to an object that already has the
        // ContentScaleUpdater from Grid, and both components point at the same GridLayoutGroup.
        LootBoxUpdater lootBox = Grid("LootContent", scroller, canvas, 0, 0, false, false).AddComponent<LootBoxUpdater>();
        lootBox.glg = lootBox.GetComponent<GridLayoutGroup>();
        lootBox.canvy = canvas.GetComponent<RectTransform>();
        scrollerAnim.slots = new GameObject[5];
        for (int i = 0; i < scrollerAnim.slots.Length; i++)
        {
            // x = 200 * (i - 2) gives -400, -200, 0, 200 and 400, so the five 200-wide slots sit
            // edge to edge with slot 2 centred.
            scrollerAnim.slots[i] = Make("Slot" + i, lootBox.gameObject, 200 * (i - 2), 0, 200, 200);
            scrollerAnim.slots[i].AddComponent<SlotImageHolder>().im = scrollerAnim.slots[i].AddComponent<Image>();
        }
        lootRoller.SetActive(false);

        OfflineCalculate offline = Make("OfflinePanel", canvas, 0, 0, 800, 600).AddComponent<OfflineCalculate>();
        offline.bodyText = Label("OfflineText", offline.gameObject);
        MakeButton("Claim", offline.gameObject, offline.claim);
        MakeButton("AD", offline.gameObject, offline.AD);
        // Hidden after its buttons exist; the player reaches it through offlineMenu.
        offline.gameObject.SetActive(false);
        player.offlineMenu = offline.gameObject;

        GameObject music = Make("Music", canvas, 0, 0, 0, 0);
        music.AddComponent<AudioSource>();
        Animate(music, "Fade", 1, "songSwap");
        MusicMan musicMan = music.AddComponent<MusicMan>();
        // One empty clip per world, named Song0 to Song4, which is the name Host.Screen prints.
        musicMan.songs = new AudioClip[worlds.Length];
        for (int i = 0; i < worlds.Length; i++)
        {
            musicMan.songs[i] = new AudioClip { name = "Song" + i };
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root. x and y are local to the parent, and width and
    /// height go into sizeDelta, so the rect is centred on that point.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject made = new GameObject(name);
        RectTransform rect = made.GetComponent<RectTransform>();
        rect.SetParent(parent?.GetComponent<RectTransform>());
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(width, height);
        return made;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent, 0, 0, 0, 0).AddComponent<Text>();
    }

    /// <summary>
    /// press may be null. Callers can still set onClick afterwards, as the grog and world buttons
    /// do.
    /// </summary>
    static GameObject MakeButton(string name, GameObject parent, Action press)
    {
        GameObject button = Make(name, parent, 0, 0, 0, 0);
        button.AddComponent<Image>();
        button.AddComponent<Button>().onClick = press;
        return button;
    }

    /// <summary>
    /// The canvas is passed so that the scaler can read the canvas's RectTransform; x, y and both
    /// flags are stored unchanged.
    /// </summary>
    static GameObject Grid(string name, GameObject parent, GameObject canvas, int x, int y, bool multX, bool multY)
    {
        GameObject grid = Make(name, parent, 0, 0, 0, 0);
        ContentScaleUpdater scale = grid.AddComponent<ContentScaleUpdater>();
        scale.glg = grid.AddComponent<GridLayoutGroup>();
        scale.canvy = canvas.GetComponent<RectTransform>();
        scale.x = x;
        scale.y = y;
        scale.multX = multX;
        scale.multY = multY;
        return grid;
    }

    /// <summary>
    /// The animation clip of a trigger or bool, as data: the event it calls and when.
    /// </summary>
    static void Animate(GameObject animated, string parameter, float seconds, string function)
    {
        // Reuses an existing Animator, so several triggers collect in one clips dictionary.
        // Calling again with the same parameter replaces that clip with this single event.
        Animator animator = animated.GetComponent<Animator>() ?? animated.AddComponent<Animator>();
        animator.clips[parameter] = new[] { (seconds, function) };
    }

    static Loot MakeLoot(string name, GameObject prefabs, Loot.LootType type, int index, int amount)
    {
        Loot loot = Make(name, prefabs, 0, 0, 0, 0).AddComponent<Loot>();
        loot.LT = type;
        loot.Index = index;
        loot.amount = amount;
        loot.image = new Sprite { name = name };
        return loot;
    }

    static GameObject MakeEncounter(string name, GameObject prefabs, bool boss, Loot[] loots)
    {
        GameObject encounter = Make(name, prefabs, 0, 0, 1000, 800);
        Encounter kind = encounter.AddComponent<Encounter>();
        kind.Boss = boss;
        kind.loots = loots;
        // Three entries, one for each of the three shared loots.
        kind.lootChances = new[] { 400, 700, 1001 };
        Animate(encounter, "MoveIn", 0.5f, "HalfWay");
        Animate(encounter, "MoveOut", 0.5f, "OnDelete");
        // The encounter is 800 tall and spans -400 to 400, so this bar at -300 sits near its
        // bottom.
        GameObject bar = Make(name + "Bar", encounter, 0, -300, 800, 50);
        bar.AddComponent<Slider>();
        // Points back at the encounter's root, which lies inside its own hierarchy, so a copy made
        // with Object.Instantiate points at its own encounter.
        bar.AddComponent<HealthUpdater>().encounter = encounter;
        Label(name + "Health", bar);
        return encounter;
    }
}
