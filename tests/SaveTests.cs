/*
 * Checks saving and loading through SaveSystem and the game.grog file in the test's own folder.
 * The running game writes the file on a two-second timer, and a later Game.Play in the same folder
 * restores gold, worlds, kill counts, helper levels, revealed rows and items from it. Offline
 * earnings come from the saved time and are capped at one day. Some tests rewrite the file with
 * BinaryFormatter to fake time away, an empty file, a foreign type or shortened arrays. DeleteData
 * removes the file and starts a new game.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Serializable but not SaveData, so LoadSave should refuse it.
    /// </summary>
    [Serializable]
    class Foreign
    {
        public int value;
    }

    /// <summary>
    /// FileMode.Create overwrites any save already there.
    /// </summary>
    static void Write(string folder, object data)
    {
        using (FileStream save = new FileStream(Path.Combine(folder, "game.grog"), FileMode.Create))
        {
            new BinaryFormatter().Serialize(save, data);
        }
    }

    /// <summary>
    /// Plays a game with Clubber at level 1 and Archer at level 1 (DPS 1), saved by the game itself.
    /// </summary>
    static string SavedGame()
    {
        // Thirty gold buys Clubber for 10 and then Archer, and the two-second wait lets the game
        // write its own save.
        string folder = Game.Play(Game.NormalOnly);
        Game.Find<PlayerHandler>("PlayerHandler").gold = 30;
        Host.Click("Grog0");
        Host.Click("Grog1");
        Host.Wait(2);
        return folder;
    }

    [Fact]
    public void TheGameSavesEveryTwoSecondsAndANewStartRestoresIt()
    {
        string folder = Game.Play(Game.NormalOnly);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        EncounterHandler encounters = Game.Find<EncounterHandler>("EncounterHandler");
        player.gold = 60;
        // Sixty gold buys Clubber twice (10, then 15) and Archer once; the flags set by hand then
        // stand for a world bought, a found helper and a found item.
        Host.Click("Grog0");
        Host.Click("Grog0");
        Host.Click("Grog1");
        player.WorldsButton[2].GetComponent<WorldButtonBuy>().bought = true;
        player.GrogsButton[3].GetComponent<ButtonGrog>().found = true;
        player.ItemSlots[1].GetComponent<GrogItem>().found = true;
        // Killing one encounter raises world 0's count from 1 to 2, which is checked after reload.
        encounters.Health = 0;
        Host.Wait(1.7f);
        // No file exists at 1.7 seconds, and the one there at 2.0 seconds holds the gold of 123
        // set in between.
        Assert.False(File.Exists(Path.Combine(folder, "game.grog")));
        player.gold = 123;
        Host.Wait(0.3f);
        Assert.True(File.Exists(Path.Combine(folder, "game.grog")));

        Game.Play(Game.NormalOnly, folder);
        player = Game.Find<PlayerHandler>("PlayerHandler");
        Assert.Equal(123, player.gold);
        Assert.True(player.WorldsButton[2].GetComponent<WorldButtonBuy>().bought);
        Assert.False(player.WorldsButton[1].GetComponent<WorldButtonBuy>().bought);
        Assert.Equal(2, player.WorldsButton[0].GetComponent<WorldButtonBuy>().world.enemiesKilled);
        Assert.Equal(2, Game.Find<ButtonGrog>("Grog0").currentLevel);
        // Click damage is rebuilt as 1 base plus Clubber's level of 2, and Archer's level gives a
        // DPS of 1.
        Assert.Equal(3, player.ClickDamage);
        Assert.Equal(1, player.DPS);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Grog>().Length);
        Assert.Equal("Clubber", Game.Find<Text>("Grog0Title").text);
        // Grog2 was never revealed, so it stays "???" after reload, while the found Knight gets
        // its row back.
        Assert.Equal("???", Game.Find<Text>("Grog2Title").text);
        Assert.NotNull(GameObject.Find("Grog3Row"));
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(player.ItemSlots, s => s.GetComponent<GrogItem>().found));
    }

    [Fact]
    public void OfflineEarningsArePaidForTheTimeAwayUpToADay()
    {
        string folder = SavedGame();
        SaveData data = SaveSystem.LoadSave();
        // The save keeps its time as the string form of DateTime.ToBinary, here set one hour back.
        data.currentTime = DateTime.Now.AddHours(-1).ToBinary().ToString();
        Write(folder, data);
        Game.Play(Game.NormalOnly, folder);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        // The offline panel is not up at 0.9 seconds and shows by 1.1 seconds.
        Host.Wait(0.9f);
        Assert.Null(GameObject.Find("OfflinePanel"));
        Host.Wait(0.2f);
        // An hour away with DPS 1 pays 1800, and Claim adds that same sum; the check allows for
        // time passing.
        Assert.Equal("While you were away you earned 1.8 K Gold!", Game.Find<Text>("OfflineText").text);
        double gold = player.gold;
        Host.Click("Claim");
        Assert.Equal(gold + 1800, player.gold, 0);
        Assert.Null(GameObject.Find("OfflinePanel"));

        // Two days away is capped at one day, 24 times 1800, or 43200, and AD pays the sum shown.
        data.currentTime = DateTime.Now.AddDays(-2).ToBinary().ToString();
        Write(folder, data);
        Game.Play(Game.NormalOnly, folder);
        player = Game.Find<PlayerHandler>("PlayerHandler");
        Host.Wait(1.1f);
        Assert.Equal("While you were away you earned 43.2 K Gold!", Game.Find<Text>("OfflineText").text);
        gold = player.gold;
        Host.Click("AD");
        Assert.Equal(gold + 43200, player.gold, 3);
        Assert.Null(GameObject.Find("OfflinePanel"));
    }

    [Fact]
    public void DeleteDataRemovesTheSaveAndStartsANewGame()
    {
        string folder = SavedGame();
        Host.Click("Settings");
        // After the save is deleted, the game is the start state: gold 1, damage 1, no Grogs, only
        // world 0 bought and the shop showing.
        Host.Click("DeleteData");
        Assert.False(File.Exists(Path.Combine(folder, "game.grog")));
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        Assert.Equal(1, player.gold);
        Assert.Equal(1, player.ClickDamage);
        Assert.Equal(0, Game.Find<ButtonGrog>("Grog0").currentLevel);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Grog>());
        Assert.True(player.WorldsButton[0].GetComponent<WorldButtonBuy>().bought);
        Assert.False(player.WorldsButton[1].GetComponent<WorldButtonBuy>().bought);
        Assert.NotNull(GameObject.Find("ShopPanel"));
    }

    [Fact]
    public void AnEmptyFileIsANewGameAndAForeignTypeIsRefused()
    {
        string folder = Game.Play(Game.NormalOnly);
        // An empty file loads as null, and the next start treats it as a new game with 1 gold.
        File.WriteAllBytes(Path.Combine(folder, "game.grog"), new byte[0]);
        Assert.Null(SaveSystem.LoadSave());
        Game.Play(Game.NormalOnly, folder);
        Assert.Equal(1, Game.Find<PlayerHandler>("PlayerHandler").gold);

        Write(folder, new Foreign { value = 1 });
        // The file read back is checked for the SaveData type and throws SerializationException
        // when it is anything else.
        Assert.Throws<SerializationException>(() => SaveSystem.LoadSave());
    }

    [Fact]
    public void WorldsAndHelpersMissingFromASaveGetDefaults()
    {
        string folder = SavedGame();
        SaveData data = SaveSystem.LoadSave();
        // Shortened arrays keep three worlds and one helper, so the entries after them must fall
        // back to defaults.
        Array.Resize(ref data.WorldBoughts, 3);
        Array.Resize(ref data.enemiesKilled, 3);
        Array.Resize(ref data.GrogLevel, 1);
        Array.Resize(ref data.GrogDiscovered, 1);
        Array.Resize(ref data.GrogFound, 1);
        Array.Resize(ref data.ItemsFound, 1);
        Write(folder, data);
        Game.Play(Game.NormalOnly, folder);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        // Clubber's saved level stays, while Archer, missing from the save, falls back to level 0
        // and DPS 0. Its row still shows, but Knight's does not.
        Assert.Equal(1, Game.Find<ButtonGrog>("Grog0").currentLevel);
        Assert.Equal(0, Game.Find<ButtonGrog>("Grog1").currentLevel);
        Assert.Equal(0, player.DPS);
        Assert.NotNull(GameObject.Find("Grog1Row"));
        Assert.Null(GameObject.Find("Grog3Row"));
        // World 4, missing from the save, is unbought with a kill count of 1, and world 0 stays
        // bought.
        Assert.False(player.WorldsButton[4].GetComponent<WorldButtonBuy>().bought);
        Assert.Equal(1, player.WorldsButton[4].GetComponent<WorldButtonBuy>().world.enemiesKilled);
        Assert.True(player.WorldsButton[0].GetComponent<WorldButtonBuy>().bought);
    }
}
