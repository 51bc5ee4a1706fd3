/*
 * Checks how a helper row in the shop is revealed, bought, spawned and upgraded, and how it prices
 * several levels at once. Prices follow a geometric series: a row at level L, buying m levels with
 * base cost c and growth r, costs c times the sum of r to the power k for k from L to L+m-1. The
 * x1, x10, x100 and xMax buttons set every row's multiplier, and xMax works out what the current
 * gold can buy. Rows reach the player only through Host.Click, and labels and colours are read
 * after a short Host.Wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    [Fact]
    public void AHelperIsRevealedByGoldThenBoughtSpawnedAndUpgraded()
    {
        Game.Play(Game.NormalOnly);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        ButtonGrog clubber = Game.Find<ButtonGrog>("Grog0");
        // With starting gold of 1, Clubber stays hidden: its title and description read "???" and
        // its button is grey.
        Host.Wait(0.2f);
        Assert.Equal("???", Game.Find<Text>("Grog0Title").text);
        Assert.Equal("???", Game.Find<Text>("Grog0Description").text);
        Assert.Equal(Color.grey, clubber.GetComponent<Image>().color);

        // Ten gold is enough to buy Clubber, so it is named and turns yellow after a short wait.
        player.gold = 10;
        Host.Wait(0.05f);
        Assert.Equal("Clubber", Game.Find<Text>("Grog0Title").text);
        Assert.Equal(Color.yellow, clubber.GetComponent<Image>().color);

        // The first buy costs all 10 gold, adds 1 click damage to the base of 1, and spawns one
        // Grog under GrogArea. The next price is 10 times 1.5, or 15, and the button goes grey at
        // 0 gold.
        Host.Click("Grog0");
        Assert.Equal(0, player.gold);
        Assert.Equal(2, player.ClickDamage);
        Assert.Same(clubber.grog, Assert.Single(Object.FindObjectsOfType<Grog>()).gameObject);
        Assert.Same(GameObject.Find("GrogArea").transform, clubber.grog.transform.parent);
        Assert.Equal("15", Game.Find<Text>("Grog0Price").text);
        Assert.Equal("1 Click Damage", Game.Find<Text>("Grog0Damage").text);
        Assert.Equal(Color.grey, clubber.GetComponent<Image>().color);
        Assert.Equal("Clubber", Game.Find<Text>("Grog0Title").text);

        // With 0 gold the click buys nothing, so the level and the damage stay the same.
        Host.Click("Grog0");
        Assert.Equal(1, clubber.currentLevel);
        Assert.Equal(2, player.ClickDamage);

        // The second level costs 15, adds a second point of click damage and spawns no new Grog.
        // The next price of 15 times 1.5, or 22.5, is shown whole as "22".
        player.gold = 15;
        Host.Click("Grog0");
        Assert.Equal(0, player.gold);
        Assert.Equal(3, player.ClickDamage);
        Assert.Single(Object.FindObjectsOfType<Grog>());
        Assert.Equal("22", Game.Find<Text>("Grog0Price").text);
        Assert.Equal("2 Click Damage", Game.Find<Text>("Grog0Damage").text);

        player.gold = 20;
        // Grog1 adds to DPS instead of click damage.
        Host.Click("Grog1");
        Assert.Equal(1, player.DPS);
        Assert.Equal("1 DPS", Game.Find<Text>("Grog1Damage").text);
    }

    [Fact]
    public void MultibuyPricesManyLevelsAndXMaxWorksOutWhatTheGoldBuys()
    {
        Game.Play(Game.NormalOnly);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        ButtonGrog clubber = Game.Find<ButtonGrog>("Grog0");
        // The Knight row is reached through GrogsButton by index.
        ButtonGrog knight = player.GrogsButton[3].GetComponent<ButtonGrog>();

        Host.Click("x10");
        // At level 0 with x10 the price is 10 times (1.5 to the 10th minus 1) over 0.5, about
        // 1133, shown as "1.1 K".
        Assert.Equal(10 * (Mathf.Pow(1.5f, 10) - 1) / 0.5, clubber.Upcost, 2);
        Assert.Equal("1.1 K", Game.Find<Text>("Grog0Price").text);
        // Knight, not yet found, keeps a multiplier of 1 after x10.
        Assert.Equal(1, knight.multiPlier);
        Host.Click("x100");
        Assert.Equal(100, clubber.multiPlier);

        player.gold = 1000;
        // With 1000 gold, nine Clubber levels cost about 749 and ten cost about 1133, so xMax
        // settles on 9.
        Host.Click("xMax");
        Host.Wait(0.5f);
        Assert.Equal(9, clubber.multiPlier);
        Assert.Equal(8, Game.Find<ButtonGrog>("Grog1").multiPlier);
        // At 0 gold xMax still gives a multiplier of 1, priced at 10.
        player.gold = 0;
        Host.Wait(0.5f);
        Assert.Equal(1, clubber.multiPlier);
        Assert.Equal("10", Game.Find<Text>("Grog0Price").text);

        // A fixed multiplier holds no matter how much gold is added, and x1 puts the price back at
        // a single level.
        Host.Click("x10");
        player.gold = 1000;
        Host.Wait(1);
        Assert.Equal(10, clubber.multiPlier);
        Host.Click("x1");
        Assert.Equal(1, clubber.multiPlier);
        Assert.Equal(10, clubber.Upcost, 3);
    }

    [Fact]
    public void TheFirstBuyAtX10CountsTheSpawnAsALevel()
    {
        Game.Play(Game.NormalOnly);
        PlayerHandler player = Game.Find<PlayerHandler>("PlayerHandler");
        ButtonGrog clubber = Game.Find<ButtonGrog>("Grog0");
        // At x10 the first buy sets level 10 and click damage 11 (1 base plus 10), and it takes
        // exactly the price quoted before the buy, so the spawn counts as one of the ten levels.
        player.gold = 2000;
        Host.Click("x10");
        double price = clubber.Upcost;
        Host.Click("Grog0");
        Assert.Equal(10, clubber.currentLevel);
        Assert.Equal(11, player.ClickDamage);
        Assert.Equal(2000 - price, player.gold, 3);
        Assert.Equal("10 Click Damage", Game.Find<Text>("Grog0Damage").text);
    }

    [Fact]
    public void UpdateCostSumsTheLevelsOfTheMultiplier()
    {
        Game.Play(Game.NormalOnly);
        ButtonGrog clubber = Game.Find<ButtonGrog>("Grog0");
        // With cost 10, growth 2, level 1 and multiplier 10, the sum is 10 times (2 + 4 + ... +
        // 1024), which is 10 times 2046, or 20460.
        clubber.grog.GetComponent<Grog>().cost = 10;
        clubber.grog.GetComponent<Grog>().upgradeCostMult = 2;
        clubber.currentLevel = 1;
        clubber.multiPlier = 10;
        clubber.UpdateCost();
        Assert.Equal(20460, clubber.Upcost);
    }
}
