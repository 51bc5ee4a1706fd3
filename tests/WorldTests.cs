/*
 * Checks buying and swapping worlds on the World tab and the music that follows the world. A click
 * on a locked world button buys it when gold covers the cost, and a second click starts a swap.
 * The swap plays two Transition objects for about three seconds and blocks every world button
 * while it runs. After that the current world, the encounter and the labels change over.
 * BuyAndSwap adds the cost first, so every buy succeeds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static void BuyAndSwap(int world)
    {
        Game.Find<PlayerHandler>("PlayerHandler").gold += Game.Find<WorldButtonBuy>("World" + world + "Button").world.worldCost;
        Host.Click("World" + world + "Button");
        Host.Click("World" + world + "Button");
    }

    [Fact]
    public void AWorldIsBoughtThenSwappedToThroughTransitionsForwardAndBack()
    {
        // Draws of 10 or more choose no encounter: a swap draws again until it gets one.
        Game.Play(new double[] { 10, 10 });
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        EncounterHandler encounters = Game.Find<EncounterHandler>("EncounterHandler");
        Host.Click("World");
        Host.Wait(1);
        // The current world's button reads "Selected" in place of a price.
        Assert.Equal("150", Game.Find<Text>("World2Price").text);
        Assert.Equal("Selected", Game.Find<Text>("World0Price").text);

        // At 100 gold the 150 price is not met, so gold and the lock stay.
        player.gold = 100;
        Host.Click("World2Button");
        Assert.Equal(100, player.gold);
        Assert.NotNull(GameObject.Find("World2Lock"));

        // At 200 gold the 150 is paid, the lock goes, and the label shows "Swap" after a short
        // wait.
        player.gold = 200;
        Host.Click("World2Button");
        Assert.Equal(50, player.gold);
        Assert.Null(GameObject.Find("World2Lock"));
        Host.Wait(0.05f);
        Assert.Equal("Swap", Game.Find<Text>("World2Price").text);

        Host.Click("World2Button");
        // A forward swap spawns Transition0 and then Transition1.
        Assert.Equal(new[] { "Transition0", "Transition1" }, Object.FindObjectsOfType<Transition>().Select(t => t.gameObject.name));
        Host.Wait(1.5f);
        // Halfway through, every world button is disabled and the world has not yet changed.
        Assert.All(Object.FindObjectsOfType<WorldButtonBuy>(), b => Assert.False(b.GetComponent<Button>().interactable));
        Assert.Equal(0, encounters.currentWorld.worldIndex);

        Host.Wait(1.5f);
        World world2 = encounters.currentWorld;
        Assert.Equal(2, world2.worldIndex);
        // A new world's first encounter has baseHealth plus worldMult times the square root of 1,
        // its kill count being 1.
        Assert.Equal(world2.baseHealth + world2.worldMult, encounters.MaxHealth, 3);
        Assert.Equal("Enemy2", encounters.currentEncounter.name);
        Assert.Equal("Selected", Game.Find<Text>("World2Price").text);
        Assert.Equal("Swap", Game.Find<Text>("World0Price").text);
        Assert.True(Game.Find<Button>("World0Button").interactable);
        Host.Tap();
        Assert.Equal(encounters.MaxHealth - player.ClickDamage, encounters.Health, 3);

        // A swap back spawns the transitions in reverse order, each flipped with an x scale of -1,
        // and all of them are gone once it ends.
        Host.Click("World0Button");
        Transition[] back = Object.FindObjectsOfType<Transition>();
        Assert.Equal(new[] { "Transition1", "Transition0" }, back.Select(t => t.gameObject.name));
        Assert.All(back, t => Assert.Equal(-1, t.GetComponent<RectTransform>().localScale.x));
        Host.Wait(3);
        Assert.Equal(0, encounters.currentWorld.worldIndex);
        Assert.Equal("Enemy0", encounters.currentEncounter.name);
        Assert.Empty(Object.FindObjectsOfType<Transition>());
    }

    [Fact]
    public void TheTrackFollowsTheWorld()
    {
        Game.Play(Game.NormalOnly);
        AudioSource music = Game.Find<AudioSource>("Music");
        Host.Click("World");
        Host.Wait(1);
        Assert.Equal("Song0", music.clip.name);

        BuyAndSwap(1);
        Host.Wait(3);
        Assert.Equal("Song1", music.clip.name);
        BuyAndSwap(4);
        Host.Wait(5);
        Assert.Equal("Song4", music.clip.name);
        BuyAndSwap(3);
        Host.Wait(3);
        // World 3 plays Song0 rather than a track of its own, and the music keeps playing through
        // the swaps.
        Assert.Equal("Song0", music.clip.name);
        Assert.True(music.isPlaying);
    }
}
