/*
 * Drives the game through scripted Play commands for each reward that turns up on the board or as
 * a button: a survey, a rate box, a share box and a sticky box. Each test checks the panels shown,
 * the printed log lines and the crate or coin counts. Every test starts from its own Saved state
 * and reads results right after the Play step that should cause them.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RewardBoxTests : GameTest
{
    [Fact]
    public void ACompletedSurveyGivesTheGoldenFingerForFree()
    {
        Saved(7, 0, 6);
        Start();
        // The survey button is still hidden after 19 seconds and is tapped after two more, so it
        // appears somewhere between 19 and 21 seconds.
        Play("wait 19");
        Assert.Null(Shown("SurveyButton"));
        Play("wait 2", "tap SurveyButton", "wait 1");
        string printed = Printed();
        Assert.Contains("survey: completed", printed);
        Assert.Contains("analytics: CompletePollfishSurvey", printed);
        Assert.NotNull(Shown("PollfishSuccessPanel"));
        Assert.Null(Shown("SurveyButton"));
        // Closing the success panel and holding the clicker for one second must yield exactly one
        // more crate, which is how the free golden finger shows up here.
        int crates = Crates();
        Play("tap PollfishSuccessCloseButton", "hold ClickerButton 1");
        Assert.Equal(crates + 1, Crates());
    }

    [Fact]
    public void RateMeBoxComes30SecondsAfterKind3AndRateOpensTheStorePage()
    {
        Saved(2, 0, 2, 2);
        Start();
        Discover();
        Play("wait 28.5");
        // CellWith gives 0 while no cell holds the box; at 28.5 seconds there is none and one
        // second later there is, bracketing the 30 second delay.
        Assert.Equal(0, CellWith("RateMeBox"));
        Play("wait 1");
        int box = CellWith("RateMeBox");
        Play("tap Cell_" + box);
        Assert.NotNull(Shown("RateMePanel"));
        // The close button stays hidden for the first 3 seconds, so until then the panel can only
        // be left by rating.
        Assert.Null(Shown("RateMeCloseButton"));
        Assert.True(Cell(box).IsEmpty);
        Play("wait 3");
        Assert.NotNull(Shown("RateMeCloseButton"));
        Play("tap RateButton");
        Assert.Contains("open url: market://details?id=" + Application.identifier, Printed());
        Assert.Null(Shown("RateMePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("RatePressed"));
    }

    [Fact]
    public void APlayerWhoRatedGetsNoMoreRateMeBoxes()
    {
        Saved(6, 0, 6, 6);
        // With RatePressed already 1, no rate box appears even past the delay that produced one in
        // the previous test.
        PlayerPrefs.SetInt("RatePressed", 1);
        Start();
        Discover();
        Play("wait 31");
        Assert.Equal(0, CellWith("RateMeBox"));
    }

    [Fact]
    public void ShareBoxFromKind6SharesTheScreenshotForAReward()
    {
        Saved(5, 0, 5, 5);
        Start();
        Discover();
        Play("wait 8.5");
        Play("tap Cell_" + CellWith("SharingBox"));
        // The screenshot is written to disk as soon as the box is tapped, before the share panel
        // shows a second later.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot.png")));
        Play("wait 1");
        Assert.Contains("43.74K COINS", Text("SharePanel/ShareText"));
        Play("tap ShareButton", "wait 1.5");
        Assert.Contains("screenshot.png shared", Printed());
        Assert.Equal("43.74K", Text("ShareRewardPanel/RewardText"));
        double coins = Coins;
        Play("tap GetRewardButton");
        // The reward is 729 × 60 = 43,740 coins, which both panels show as 43.74K.
        Assert.Equal(coins + 729 * 60, Coins);
        Assert.Contains("analytics: ShareSuccessful", Printed());
        Assert.Null(Shown("ShareRewardPanel"));
    }

    [Fact]
    public void StickyBoxFromKind4LendsTheGoldenFingerForAWhile()
    {
        Saved(3, 10, 3, 3);
        Start();
        Discover();
        int box = CellWith("StickyBox");
        Play("tap Cell_" + box);
        Assert.Null(Cell(box).Item);
        Assert.True(Cell(box).IsEmpty);
        Assert.Equal(1, PlayerPrefs.GetInt("StickyFingerDiscovered"));
        int crates = Crates();
        Play("hold ClickerButton 1");
        Assert.Equal(crates + 1, Crates());

        // After 65 more seconds a one second hold adds no crate, so the lent finger has run out by
        // then.
        Play("wait 65");
        crates = Crates();
        Play("hold ClickerButton 1");
        Assert.Equal(crates, Crates());
    }
}
