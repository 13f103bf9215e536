/*
 * Exercises the board through the host: crates dropped by key B open into minions, dragging moves,
 * swaps and merges them, and each minion pays its rate every two seconds. Each test seeds
 * PlayerPrefs with Saved and flags such as BetterCrates or MasterBundle before Start, then drives
 * the game with Play commands and reads cells, texts and printed sounds. Restart quits and loads
 * again, so some checks are about what comes back after a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void ATappedCrateOpensIntoItsKindAndALaterStartFillsTheBoardWithCrates()
    {
        Start();
        int cell = DropAndOpen();
        Assert.Equal(0, MinionIn(cell).Index);
        // The number badge shows Index + 1, so kind 0 reads "1".
        Assert.Equal("1", Cell(cell).NumberText.text);
        Assert.Null(CrateIn(cell));

        // After 21 seconds the paused game is restarted; the opened minion must be back in its
        // cell, and 1.5 seconds later no cell is left without a minion or a crate.
        Play("wait 21", "pause");
        Restart();
        Play("wait 1.5");
        Assert.Equal(0, MinionIn(cell).Index);
        Assert.All(Map.Instance.Cells, c => Assert.True(c.GetComponentInChildren<Minion>() != null || c.GetComponentInChildren<Crate>() != null));
    }

    [Fact]
    public void BundlesRaiseLowCrates()
    {
        Saved(0, 0, 0);
        PlayerPrefs.SetString("TotalCoins", "1000");
        PlayerPrefs.SetInt("BetterCrates", 1);
        Start();
        Play("wait 2");
        // With BetterCrates, the kind 0 saved in Cell_1 is kind 2 two seconds in, and the shown
        // rate matches the board's.
        Assert.Equal(2, MinionIn(1).Index);
        Assert.Equal(BoardRate, GameManager.Instance.CoinsSec, 6);
        Assert.Equal(2, MinionIn(DropAndOpen()).Index);
        // A crate bought as shop item 1 is not raised: it opens into kind 1.
        Play("tap ShopButton", "tap ShopItem_1", "wait 1");
        int shopCell = CellWith("Crate");
        Play("tap Cell_" + shopCell, "wait 1");
        Assert.Equal(1, MinionIn(shopCell).Index);

        // MasterBundle as well raises a freshly dropped crate to kind 5 after a restart.
        PlayerPrefs.SetInt("MasterBundle", 1);
        Restart();
        Assert.Equal(5, MinionIn(DropAndOpen()).Index);
    }

    [Fact]
    public void MinionsMoveSwapAndMergeByDragging()
    {
        // Cell_1 and Cell_2 hold kind 0, Cell_3 holds kind 1 and Cell_4 is empty.
        Saved(1, 0, 0, 0, 1);
        Start();
        // A drop on an empty cell moves the minion and hides the source's badge, the parent of
        // NumberText.
        Play("drag 1 4");
        Assert.Null(MinionIn(1));
        Assert.True(Cell(1).IsEmpty);
        Assert.False(Cell(1).NumberText.transform.parent.gameObject.activeSelf);
        Assert.Equal(0, MinionIn(4).Index);
        Assert.Equal("1", Cell(4).NumberText.text);

        // Different kinds swap places: kind 0 goes to Cell_3 and kind 1 to Cell_4.
        Play("drag 4 3");
        Assert.Equal(0, MinionIn(3).Index);
        Assert.Equal(1, MinionIn(4).Index);
        Assert.Equal("1", Cell(3).NumberText.text);
        Assert.Equal("2", Cell(4).NumberText.text);

        double coinsSec = GameManager.Instance.CoinsSec;
        // Clears the buffer so the sound check below sees only the merge's output.
        Printed();
        Play("drag 3 2");
        Assert.Null(MinionIn(3));
        Assert.Equal(1, MinionIn(2).Index);
        Assert.Equal("2", Cell(2).NumberText.text);
        Assert.True(Cell(2).FusionGO.activeSelf);
        Assert.Contains("sound: MinionMerge", Printed());
        Assert.Equal(2, LevelSystem.Instance.CurrentProgress);
        var rates = MinionsManager.Instance.CoinsProduce;
        // Two kind 0 minions became one kind 1, so the rate loses two kind 0 rates and gains one
        // kind 1 rate.
        Assert.Equal(coinsSec - 2 * rates[0] + rates[1], GameManager.Instance.CoinsSec, 6);
    }

    [Fact]
    public void DraggingHighlightsEqualMinionsAndNeitherTheLastKindNorACrateTakesADrop()
    {
        // Cell_1 and Cell_2 hold kind 29, shown as "max", and Cell_3 holds kind 3.
        Saved(29, 0, 29, 29, 3);
        Start();
        MinionIn(1).OnBeginDrag(new PointerEventData());
        Assert.True(Cell(2).SelectedGO.activeSelf);
        Assert.False(Cell(3).SelectedGO.activeSelf);
        MinionIn(1).OnEndDrag(new PointerEventData());
        Assert.False(Cell(2).SelectedGO.activeSelf);

        // Two kind 29 minions do not merge; both stay where they were.
        Play("drag 1 2");
        Assert.Equal(29, MinionIn(1).Index);
        Assert.Equal(29, MinionIn(2).Index);
        Assert.Equal("max", Cell(1).NumberText.text);

        Play("key B", "wait 1");
        int crate = CellWith("Crate");
        // A drag onto a crate leaves both the kind 3 minion and the crate in place.
        Play("drag 3 " + crate);
        Assert.Equal(3, MinionIn(3).Index);
        Assert.NotNull(CrateIn(crate));
        Assert.Equal("4", Cell(3).NumberText.text);
    }

    [Fact]
    public void EveryMinionAddsItsRateEveryTwoSecondsWithAFloatingLabel()
    {
        Saved(2, 0, 2);
        Start();
        // Coins start at 0 from Saved, so after one two-second round the total is exactly one kind
        // 2 rate.
        Play("wait 2.1");
        double rate = MinionsManager.Instance.CoinsProduce[2];
        Assert.Equal(rate, GameManager.Instance.TotalCoins);
        Assert.Equal(Utilities.NiceFormatCPS(rate, 2), UIManager.Instance.TotalCoinsText.text);
        Assert.Contains("sound: CoinProduce", Printed());
        Assert.Equal(Utilities.NiceFormatCPS(rate, 2), Cell(1).GetComponentInChildren<CoinsProduce>().GetComponentInChildren<UnityEngine.UI.Text>().text);
        // The floating label is gone a second later.
        Play("wait 1");
        Assert.Null(Cell(1).GetComponentInChildren<CoinsProduce>());
    }

    [Fact]
    public void BundlesMultiplyTheRate()
    {
        Saved(2, 0, 2);
        PlayerPrefs.SetInt("MasterBundle", 1);
        Start();
        Play("wait 2.1");
        // MasterBundle multiplies the single kind 2 payment by 4.
        Assert.Equal(MinionsManager.Instance.CoinsProduce[2] * 4, GameManager.Instance.TotalCoins);
    }
}
