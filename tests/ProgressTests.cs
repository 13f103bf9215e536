/*
 * Checks unlocking and levelling: merging into a new kind opens the discovery panel and raises
 * LastUnlockedMinion, kind six unlocks a shop item, progress fills the level bar and a level adds
 * a cell, and achievement tiers show their popup, stars, cup and one-time reward. Key L levels up
 * in these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void ANewKindShowsItsPanelWhichATapClosesAfterTheReveal()
    {
        // Newest kind is 3; Cell_1 and Cell_2 hold kind 3 and Cell_3 kind 4.
        Saved(3, 0, 3, 3, 4);
        Start();
        // Two kind 3 minions make kind 4, past the newest, so the panel names it "Kind 5" (Index +
        // 1) with Sprites[4].
        Play("drag 1 2");
        Assert.NotNull(Shown("NewMinionPanel"));
        Assert.Equal("Kind 5", MinionsManager.Instance.NameAnim.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.Same(MinionsManager.Instance.Sprites[4], MinionsManager.Instance.MinionAnim.GetComponent<UnityEngine.UI.Image>().sprite);
        // A tap right away leaves the panel open; one 1.5 seconds in closes it and records kind 4.
        Play("tap NewMinionPanel", "wait 1");
        Assert.NotNull(Shown("NewMinionPanel"));
        Play("wait 0.5", "tap NewMinionPanel");
        Assert.Equal(4, MinionsManager.Instance.LastUnlockedMinion);
        Assert.NotNull(Shown("InAppButton"));
        Assert.NotNull(Shown("LimitedOfferButton"));

        // A kind found while the last panel closes opens it again, and it stays until tapped.
        Play("drag 3 2", "wait 2");
        Assert.NotNull(Shown("NewMinionPanel"));
        Play("tap NewMinionPanel", "wait 1");
        Assert.Null(Shown("NewMinionPanel"));
        Assert.Equal(5, MinionsManager.Instance.LastUnlockedMinion);
    }

    [Fact]
    public void KindSixUnlocksTheSecondShopItem()
    {
        // Two kind 5 minions make index 5, "Kind 6"; after the panel, shop item 1 is unlocked and
        // item 2 is still locked.
        Saved(5, 0, 5, 5);
        Start();
        Play("drag 1 2", "wait 2", "tap NewMinionPanel");
        Assert.False(Shop.Instance.MinionItemsLst[1].LockedGO.activeSelf);
        Assert.True(Shop.Instance.MinionItemsLst[2].LockedGO.activeSelf);
    }

    [Fact]
    public void ProgressFillsTheBarAndALevelAddsACellWithItsLayoutAndPanel()
    {
        Start();
        DropAndOpen();
        // One opened crate is progress 1 of 10, a bar filled to 0.1.
        Assert.Equal("1/10", LevelSystem.Instance.ProgressText.text);
        Assert.Equal(0.1f, LevelSystem.Instance.SliderImg.fillAmount, 3);

        // Level 1 adds a seventh cell, Cell_7 with CellIndex 6, takes the grid's column count from
        // the phone layout's entry for level 1 and shows level "2".
        Play("key L");
        Assert.Equal(7, Map.Instance.Cells.Count);
        Assert.Equal("Cell_7", Cell(7).name);
        Assert.Equal(6, Cell(7).CellIndex);
        Assert.Equal(1, LevelSystem.Instance.CurrentLevel);
        Assert.Equal(MapSettings.Instance.Phone.ConstraightCount[1], Map.Instance.grid.constraintCount);
        Assert.Equal("2", LevelSystem.Instance.LevelNumberText.text);
        // The panel is still there a second after a tap; Space a second later closes it.
        Play("tap LevelUpPanel", "wait 1");
        Assert.NotNull(Shown("LevelUpPanel"));
        Play("wait 1", "key Space", "wait 1");
        Assert.Null(Shown("LevelUpPanel"));
    }

    [Fact]
    public void AReachedAchievementLevelShowsItsPopupStarAndCupAndPaysItsRewardOnce()
    {
        Start();
        // Five levels reach the Novice Merger II tier: its popup plays, one star and the silver
        // cup show, and the reward reads 500.
        Play("key L", "key L", "key L", "key L", "key L", "wait 2.5");
        Assert.Equal("Novice Merger II", Achievements.Instance.PopUpText.text);
        Assert.True(Achievements.Instance.PopUpAnimator.GetCurrentAnimatorStateInfo(0).IsName("Start"));
        Play("tap AchievementsButton");
        Assert.NotNull(Shown("NoviceMerger/Star_1"));
        Assert.Null(Shown("NoviceMerger/Star_2"));
        Assert.Same(Achievements.Instance.SilverCupSpr, Achievements.Instance.AchievementsLst.Single(a => a.AchievementsEnum == AchievementsEnum.NoviceMerger).CupImage.sprite);
        Assert.Equal("500", Shown("NoviceMerger/Reward").GetComponent<UnityEngine.UI.Text>().text);

        double coins = GameManager.Instance.TotalCoins;
        // Two taps on the reward button pay 500 only once.
        Play("tap NoviceMerger/GetRewardButton", "tap NoviceMerger/GetRewardButton");
        Assert.Equal(coins + 500, GameManager.Instance.TotalCoins);
    }

    [Fact]
    public void TheLastAchievementTierIsReachedOnceAndPaysTheRewardItShows()
    {
        // Slot 3 starts at tier 2 with 19 points; one level makes 20, reaching tier III with three
        // stars and a 200K reward.
        Saved(0, 0);
        PlayerPrefs.SetInt("AchievementsCurrLevelLst3", 2);
        PlayerPrefs.SetInt("AchievementsCurrPointsLst3", 19);
        Start();
        Play("key L", "wait 2.5", "tap AchievementsButton");
        Assert.Equal("Novice Merger III", Achievements.Instance.PopUpText.text);
        Assert.NotNull(Shown("NoviceMerger/Star_3"));
        Assert.Equal("200K", Text("NoviceMerger/Reward"));
        double coins = Coins;
        Play("tap NoviceMerger/GetRewardButton");
        Assert.Equal(coins + 200000, Coins);

        Printed();
        // A further level counts "21/20" but plays no unlock sound and pays nothing more.
        Play("key L", "wait 2.5", "tap NoviceMerger/GetRewardButton");
        Assert.DoesNotContain("sound: AchievementUnlocked", Printed());
        Assert.Equal("21/20", Text("NoviceMerger/Progress"));
        Assert.Equal(coins + 200000, Coins);
    }
}
