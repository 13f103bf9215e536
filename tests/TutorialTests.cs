/*
 * Plays the tutorial from a fresh start through each prompt. It also checks that a restart during
 * a step rebuilds that step's board without undoing a later step. The loops tap, drop and merge
 * until the expected prompt shows, each bounded by a round limit so a missing prompt fails the
 * assert instead of hanging.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void NewPlayerPlaysTheTutorialToTheEnd()
    {
        Start(tutorialDone: false);
        Assert.NotNull(Shown("Speech_1"));
        Play("tap NextButton");
        Assert.NotNull(CrateIn(2));
        Play("tap Cell_2", "wait 1");
        Assert.Equal(0, MinionIn(2).Index);
        Assert.NotNull(CrateIn(3));
        Play("tap Cell_3", "wait 1", "drag 2 3", "wait 1");
        Assert.Equal(1, MinionIn(3).Index);
        // A minion of index 1 shows the number 2.
        Assert.Equal("2", Cell(3).NumberText.text);
        Play("tap NewMinionPanel", "wait 1", "tap NewMinionPanel", "wait 12");
        Assert.Null(Shown("NewMinionPanel"));
        // Every crate is opened by now, so the board holds none.
        Assert.Equal(0, Crates());
        Play("tap AnimationNextButton", "wait 2");
        Assert.NotNull(Shown("Speech_5"));
        for (int i = 0; i < 10 && Shown("TotalCoins") == null; i++)
            Play("tap ClickerButton");
        Assert.NotNull(Shown("LevelBar"));

        // Up to two minions of kind 2, merged: the shop message comes 5 s later.
        for (int round = 0; round < 12 && Shown("Speech_6") == null; round++)
        {
            DropAndOpen();
            MergeEqualMinions();
            Play("wait 6");
        }
        Assert.NotNull(Shown("Speech_6"));
        // The merges must have earned at least 655 coins by the time the shop message shows.
        Assert.True(GameManager.Instance.TotalCoins >= 655);
        Play("tap ShopButton");
        // The tutorial shop has no back button, and buying the first item closes it and reveals
        // the double coins and achievements buttons.
        Assert.Null(Shown("ShopBackButton"));
        Play("tap ShopItem_1", "wait 1");
        Assert.Null(Shown("ShopHUD"));
        Assert.NotNull(Shown("DoubleCoinsButton"));
        Assert.NotNull(Shown("AchievementsButton"));
    }

    [Fact]
    public void ARestartMidWayRebuildsTheBoardOfItsStepOnce()
    {
        Start(tutorialDone: false);
        Play("wait 31");
        Assert.NotNull(Shown("Speech_4"));
        Restart();
        Play("wait 1");
        Assert.NotNull(Shown("Speech_4"));
        // Restarting at Speech_4 rebuilds exactly two kind 0 minions, in cells 2 and 3, and the
        // income matches them.
        Assert.Equal(2, MinionsManager.Instance.Minions.Count(m => m));
        Assert.Equal(BoardRate, GameManager.Instance.CoinsSec, 6);
        Assert.Equal(0, MinionIn(2).Index);
        Assert.Equal(0, MinionIn(3).Index);
        Play("drag 2 3", "wait 2");
        Assert.Equal(1, MinionIn(3).Index);

        // Jumping ahead in the saved step and restarting keeps the merged kind 1 minion in cell 3
        // instead of rebuilding the earlier step's board.
        PlayerPrefs.SetInt("TutorialStep", (int)TutorialStep.RepeatedlyTapDoDrop);
        Restart();
        Play("wait 1.5");
        Assert.Equal(1, MinionIn(3).Index);
        Assert.NotNull(Shown("AnimationPanel"));
        Play("wait 11", "tap AnimationNextButton", "wait 2");
        Assert.NotNull(Shown("ClickerButton"));
    }

    /// <summary>
    /// Repeats until no two minions share a kind. Each pass drags the first cell of the first
    /// repeated kind onto the last one, then taps through the new minion and level up panels.
    /// </summary>
    void MergeEqualMinions()
    {
        for (bool merged = true; merged;)
        {
            merged = false;
            var minions = Map.Instance.Cells.Where(c => c.Item != null && c.Item.GetComponent<Minion>() != null).ToList();
            var pair = minions.GroupBy(c => c.MinionIndex).FirstOrDefault(g => g.Count() > 1);
            if (pair != null)
            {
                Play("drag " + pair.First().name + " " + pair.Last().name, "wait 2", "tap NewMinionPanel", "wait 1", "tap LevelUpPanel", "wait 1");
                merged = true;
            }
        }
    }
}
