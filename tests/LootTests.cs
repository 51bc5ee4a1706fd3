/*
 * Checks what a boss kill does, starting each game with the BossOnly weights. A kill pays the
 * boss's gold and opens a LootRoller whose slots all show the boss's loots. The roll ends about
 * two seconds after the kill and then brings the next encounter. The reward follows the loot's
 * type: a Grog loot finds and levels a helper and shows its row, an upgrader levels an existing
 * helper, and an Item marks an item slot as found. KillBossFor sets the loot odds before each
 * kill, so every roll lands on a known reward.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LootTests
{
    /// <summary>
    /// Kills the current boss with every slot given the loot at that index of its loots, and waits
    /// for the roll to end.
    /// </summary>
    static void KillBossFor(int loot)
    {
        EncounterHandler encounters = Game.Find<EncounterHandler>("EncounterHandler");
        // The new array is all zeros, so only the index that gets 1001 can be drawn.
        encounters.currentEncounter.GetComponent<Encounter>().lootChances = new int[3];
        encounters.currentEncounter.GetComponent<Encounter>().lootChances[loot] = 1001;
        // Setting Health to 0 ends the boss without taps, and the wait of 3 seconds covers the
        // whole roll.
        encounters.Health = 0;
        Host.Wait(3);
    }

    [Fact]
    public void ABossDeathPaysRollsItsLootAndTheNextEncounterComes()
    {
        Game.Play(Game.BossOnly);
        Host.Wait(1);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        EncounterHandler encounters = Game.Find<EncounterHandler>("EncounterHandler");
        GameObject boss = encounters.currentEncounter;
        Loot[] loots = boss.GetComponent<Encounter>().loots;
        double bossGold = encounters.Gold;
        // A boss pays baseHealth plus worldMult times bossMult.
        Assert.Equal(encounters.currentWorld.baseHealth + encounters.currentWorld.worldMult * encounters.currentWorld.bossMult, bossGold, 3);

        // The loop stops as soon as the roller appears, so the kill is seen before the next
        // encounter comes in.
        while (encounters.currentEncounter == boss && GameObject.Find("LootRoller") == null)
        {
            Host.Tap();
        }
        Assert.Equal(1 + bossGold, player.gold, 3);
        LootScrollerAnim scroller = Game.Find<LootScrollerAnim>("LootScroller");
        Assert.All(scroller.slots, s => Assert.Contains(s.GetComponent<SlotImageHolder>().loot, loots));
        Assert.All(scroller.slots, s => Assert.Same(s.GetComponent<SlotImageHolder>().loot.image, s.GetComponent<SlotImageHolder>().im.sprite));
        // Slot 2 holds the loot that is given, as the checks on the reward below show.
        Loot given = scroller.slots[2].GetComponent<SlotImageHolder>().loot;
        // At 1.5 seconds the roll is still running and the dead boss is still current; by 2.1
        // seconds the roller is gone.
        Host.Wait(1.5f);
        Assert.Same(boss, encounters.currentEncounter);

        Host.Wait(0.6f);
        Assert.Null(GameObject.Find("LootRoller"));
        Assert.NotSame(boss, encounters.currentEncounter);
        Assert.Equal(2, encounters.currentWorld.enemiesKilled);
        // Only an Item loot marks the first item slot, only a Grog loot shows Grog3Row, and every
        // loot except an Item leaves exactly one Grog spawned.
        Assert.Equal(given.LT == Loot.LootType.Item, player.ItemSlots[0].GetComponent<GrogItem>().found);
        Assert.Equal(given.LT == Loot.LootType.Grog, GameObject.Find("Grog3Row") != null);
        Assert.Equal(given.LT != Loot.LootType.Item, Object.FindObjectsOfType<Grog>().Length == 1);
    }

    [Fact]
    public void EachKindOfLootGivesItsReward()
    {
        Game.Play(Game.BossOnly);
        Host.Wait(1);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        ButtonGrog knight = player.GrogsButton[3].GetComponent<ButtonGrog>();
        ButtonGrog clubber = player.GrogsButton[0].GetComponent<ButtonGrog>();
        Assert.Null(GameObject.Find("Grog3Row"));

        Host.Click("x10");
        double gold = player.gold;
        // Loot 0 finds Knight at level 1, and each Knight level adds 10 click damage, so damage
        // goes 1, 11, 21.
        KillBossFor(0);
        Assert.NotNull(GameObject.Find("Grog3Row"));
        Assert.True(knight.found);
        Assert.Equal(1, knight.currentLevel);
        Assert.Equal(11, player.ClickDamage);
        Assert.Equal(1, clubber.multiPlier);
        Assert.True(player.gold > gold);

        KillBossFor(0);
        Assert.Equal(2, knight.currentLevel);
        Assert.Equal(21, player.ClickDamage);
        Assert.Equal("20 Click Damage", Game.Find<UnityEngine.UI.Text>("Grog3Damage").text);

        // Loot 1 upgrades Clubber: the first roll spawns it at level 1 and the second adds five
        // levels, to 6, at 1 damage per level, which gives 22 and then 27. Knight and Clubber make
        // two Grogs.
        KillBossFor(1);
        Assert.Equal(1, clubber.currentLevel);
        Assert.Equal(22, player.ClickDamage);
        KillBossFor(1);
        Assert.Equal(6, clubber.currentLevel);
        Assert.Equal(27, player.ClickDamage);
        Assert.Equal(2, Object.FindObjectsOfType<Grog>().Length);

        Assert.False(player.ItemSlots[0].GetComponent<GrogItem>().found);
        // Loot 2 marks only the first item slot as found and leaves click damage at 27.
        KillBossFor(2);
        Assert.True(player.ItemSlots[0].GetComponent<GrogItem>().found);
        Assert.False(player.ItemSlots[1].GetComponent<GrogItem>().found);
        Assert.Equal(27, player.ClickDamage);
    }

    [Fact]
    public void AGrogUpgraderSpawnsAnUnfoundGrogWithoutShowingItsRow()
    {
        Game.Play(Game.BossOnly);
        Host.Wait(1);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        // Pointing the upgrader at index 3 gives Knight level 1 and marks it found, yet its row
        // stays hidden, unlike the Grog loot in the test above.
        Game.Find<EncounterHandler>("EncounterHandler").currentEncounter.GetComponent<Encounter>().loots[1].Index = 3;
        KillBossFor(1);
        ButtonGrog knight = player.GrogsButton[3].GetComponent<ButtonGrog>();
        Assert.Equal(1, knight.currentLevel);
        Assert.True(knight.found);
        Assert.Equal(11, player.ClickDamage);
        Assert.Null(GameObject.Find("Grog3Row"));
    }
}
