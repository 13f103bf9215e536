/*
 * Checks the timed boxes and boosts: a doubled-production button, a coins box dropped on the
 * board, a gift offered a minute after start and a mystery box dropped on a merge. Each test saves
 * a board with Saved, then compares Coins before and after a tap or a wait. On the boards with one
 * kind 3 minion, the rate shown is 13.5 a second, or 27 per two-second round.
 */
using Xunit;

public class BoxesTests : GameTest
{
    [Fact]
    public void DoubledProductionDoublesTheCoinsForFiveMinutes()
    {
        Saved(4, 0, 3);
        Start();
        // Doubling lifts the shown rate from 13.5 to 27 a second, so one two-second round pays 54.
        Play("wait 1", "tap DoubleCoinsButton");
        Assert.Contains("sound: DoubleProductionWatched", Printed());
        Assert.Equal("27", Text("CoinsSecText"));
        Assert.NotNull(Shown("DoubledX2"));
        double coins = Coins;
        Play("wait 2");
        Assert.Equal(coins + 54, Coins);

        // After 300 seconds, five minutes, the boost ends: the rate reads 13.5 again and a round
        // pays 27.
        Play("wait 300");
        Assert.Equal("13.5", Text("CoinsSecText"));
        Assert.Null(Shown("DoubledX2"));
        coins = Coins;
        Play("wait 2");
        Assert.Equal(coins + 27, Coins);
    }

    [Fact]
    public void CoinsBoxDropsAfterTheTutorialAndPaysOnATap()
    {
        Saved(4, 10, 3);
        Start();
        // At 89 seconds CellWith gives 0, no coins box yet; by 90.5 one has dropped, and a tap
        // pays 27 * 30 = 810.
        Play("wait 89");
        Assert.Equal(0, CellWith("CoinsBox"));
        Play("wait 1.5");
        int box = CellWith("CoinsBox");
        double coins = Coins;
        Play("tap Cell_" + box);
        Assert.Equal(coins + 27 * 30, Coins);
        Assert.Null(Cell(box).Item);
        Assert.True(Cell(box).IsEmpty);
    }

    [Fact]
    public void GiftComesAMinuteAfterTheStartAndIsTakenOnce()
    {
        Saved(4, 0, 3);
        Start();
        Play("wait 59");
        Assert.Null(Shown("GiftButton"));
        // The gift is 27 * 120 = 3240 coins, shown as "3.24K"; taking it hides both panel and
        // button.
        Play("wait 1.5", "tap GiftButton");
        Assert.Equal("3.24K", Text("GiftAmount"));
        double coins = Coins;
        Play("tap TakeGiftButton");
        Assert.Equal(coins + 27 * 120, Coins);
        Assert.Null(Shown("GiftPanel"));
        Assert.Null(Shown("GiftButton"));
    }

    [Fact]
    public void MysteryBoxDropsOnAMergeAfterTwoMinutesAndOpensSixKindsBelowTheNewest()
    {
        // Newest kind is 8 and Cell_1 and Cell_2 hold kind 3; a merge after two minutes drops a
        // mystery box, which opens into kind 2, six below 8, badge "3".
        Saved(8, 20, 3, 3);
        Start();
        Play("wait 120", "drag 1 2", "wait 1");
        int box = CellWith("MysteryBox");
        Assert.NotEqual(0, box);
        Play("tap Cell_" + box, "wait 1");
        Assert.Equal(2, MinionIn(box).Index);
        Assert.Equal("3", Cell(box).NumberText.text);
    }
}
