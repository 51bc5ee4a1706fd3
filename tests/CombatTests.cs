/*
 * Checks the combat loop in one scripted game started with the NormalOnly weights. Taps and a
 * per-second DPS lower the current encounter's health, and a touch away from the enemy does not.
 * The kill pays gold, raises the world's kill count and brings a new encounter whose health comes
 * from that count. Each check follows Host.Tap, Host.Wait or a hand-run frame, so the order of the
 * steps matters.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
    [Fact]
    public void TapsAndDpsTakeHealthAndTheKillPaysAndBringsTheNextEncounter()
    {
        Game.Play(Game.NormalOnly);
        EncounterHandler encounters = Game.Find<EncounterHandler>("EncounterHandler");
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        World world = encounters.currentWorld;
        double maxHealth = world.baseHealth + world.worldMult * Mathf.Sqrt(1);
        Assert.Equal(maxHealth, encounters.Health, 3);

        Host.Tap();
        Host.Tap();
        Assert.Equal(maxHealth - 2 * player.ClickDamage, encounters.Health, 3);
        // After two taps at a click damage of 1, the label reads 13 of 15, so the first enemy has
        // 15 health.
        Assert.Equal("13 / 15", Game.Find<Text>("Enemy0Health").text);

        // A touch that begins at (0, -900) and is run for one frame is not counted as a hit, so
        // health stays two below the maximum.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0, -900) } };
        Engine.RunFrame(Host.FrameTime);
        Assert.Equal(maxHealth - 2, encounters.Health, 3);

        player.DPS = 4;
        // A DPS of 4 held for one second takes about 4 more, checked to two places only.
        Host.Wait(1);
        Assert.Equal(maxHealth - 6, encounters.Health, 2);

        GameObject first = encounters.currentEncounter;
        while (encounters.currentEncounter == first)
        {
            Host.Tap();
        }
        // Gold starts at 1, and the kill pays the dead encounter's maximum health times the
        // world's MoneyMult.
        Assert.Equal(1 + maxHealth * world.MoneyMult, player.gold, 3);
        Assert.Equal(2, world.enemiesKilled);
        Assert.Equal(world.baseHealth + world.worldMult * Mathf.Sqrt(2), encounters.MaxHealth, 3);
        Host.Wait(1);
        Assert.Equal("16", Game.Find<Text>("GoldHandler").text);
        HealthUpdater bar = Assert.Single(Object.FindObjectsOfType<HealthUpdater>());
        Assert.Same(encounters.currentEncounter, bar.encounter);
    }
}
