/*
 * Checks the menu tabs, the grid cell sizes and the gold formatting in a fresh game. Each tab
 * button shows its own panel, hides the other three and greys itself while the rest turn white.
 * ContentScaleUpdater sizes a grid's cells from its canvas when the grid becomes active, and
 * Reformat sizes them again on demand. GoldUpdater.formatGold turns an amount into the short text
 * shown on the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EachTabShowsItsPanelAloneAndGreysItsButton()
    {
        Game.Play(Game.NormalOnly);
        string[] tabs = { "Shop", "World", "Item", "Settings" };
        MenuButtonManager menu = Game.Find<MenuButtonManager>("Menu");
        // The clicks run in reverse order, so each click moves away from the panel that is
        // showing.
        foreach (string tab in new[] { "Settings", "Item", "World", "Shop" })
        {
            Host.Click(tab);
            for (int i = 0; i < tabs.Length; i++)
            {
                Assert.Equal(tabs[i] == tab, GameObject.Find(tabs[i] + "Panel") != null);
                Assert.Equal(tabs[i] == tab ? Color.gray : Color.white, menu.buttons[i].GetComponent<Image>().color);
            }
        }
    }

    [Fact]
    public void GridCellsAreSizedFromTheCanvasAtStart()
    {
        Game.Play(Game.NormalOnly);
        Assert.Equal(new Vector2(1000, 250), Game.Find<GridLayoutGroup>("ShopContent").cellSize);
        Host.Click("World");
        Assert.Equal(new Vector2(200, 400), Game.Find<GridLayoutGroup>("WorldContent").cellSize);

        ContentScaleUpdater grid = Game.Find<ContentScaleUpdater>("WorldContent");
        // On a 1000 by 500 canvas with x 4 and y 20, a multiplied axis is divided (1000/4 = 250,
        // 500/20 = 25) and an axis that is not multiplied is reduced (1000-4 = 996, 500-20 = 480).
        grid.canvy.sizeDelta = new Vector2(1000, 500);
        grid.x = 4;
        grid.y = 20;
        grid.multX = true;
        grid.multY = false;
        grid.Reformat();
        Assert.Equal(new Vector2(250, 480), grid.glg.cellSize);
        grid.multX = false;
        grid.multY = true;
        grid.Reformat();
        Assert.Equal(new Vector2(996, 25), grid.glg.cellSize);
        grid.multY = false;
        grid.Reformat();
        Assert.Equal(new Vector2(996, 480), grid.glg.cellSize);

        // LootContent is sized only once the roller is active and a frame has run.
        Game.Find<EncounterHandler>("EncounterHandler").LootRoller.SetActive(true);
        Engine.RunFrame(Host.FrameTime);
        Assert.Equal(new Vector2(50, 50), Game.Find<GridLayoutGroup>("LootContent").cellSize);
    }

    [Fact]
    public void GoldIsShownWholeUnderAThousandThenWithOneDecimalAndASuffix()
    {
        Game.Play(Game.NormalOnly);
        GoldUpdater formatter = Game.Find<GoldUpdater>("GoldHandler");
        // Amounts under 1000 are cut down to whole numbers, so 0.7 shows as "0" and 999.9 as
        // "999".
        Assert.Equal("0", formatter.formatGold(0));
        Assert.Equal("0", formatter.formatGold(0.7));
        Assert.Equal("999", formatter.formatGold(999.9));
        string[] suffixes = { "K", "M", "B", "T", "Q", "q", "S", "s", "O", "N", "D" };
        for (int i = 0; i < suffixes.Length; i++)
        {
            Assert.Equal("2.5 " + suffixes[i], formatter.formatGold(2.5 * System.Math.Pow(1000, i + 1)));
        }
        // After "D" there is no further suffix, so 10 to the 36th reads "1000 D".
        Assert.Equal("1000 D", formatter.formatGold(1e36));
    }
}
