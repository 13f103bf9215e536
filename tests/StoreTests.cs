/*
 * Exercises in-app purchases: the offer panel's prices and bundle coins, an unpaid buy, and
 * purchases fed straight to Purchaser.ProcessPurchase to see each bundle delivered and kept. The
 * limited offer test checks that the stored end time is set at kind 4 and survives a restart.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
    static void Buy(string productId)
    {
        // Skips the store UI and payment, handing a product with the given id straight to the
        // purchase handler.
        Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(productId)));
    }

    [Fact]
    public void OfferShowsTheBundlesAndTheStoreAnswersABuyUnpaid()
    {
        Saved(4, 0, 3);
        Start();
        Play("wait 3", "tap InAppButton", "wait 3");
        Assert.NotNull(Shown("OfferHUD"));
        Assert.Equal("$1.99", Text("Pack1Price"));
        Assert.Equal("$5.99", Text("Pack2Price"));
        Assert.Equal("$16.99", Text("Pack3Price"));
        // 540K is 27 × 20,000, the starter bundle's coin amount credited in the next test; the
        // other two bundles show 4 and 15 times that.
        Assert.Equal("540K", Text("StarterBundleCoins"));
        Assert.Equal("2.16M", Text("GamerBundleCoins"));
        Assert.Equal("8.1M", Text("MasterBundleCoins"));
        Assert.Contains("sound: OpenStarterPack", Printed());
        Play("wait 1.5");
        Assert.True(Playing("Pack3Button", "Start"));

        Play("tap Pack1Button", "wait 1");
        // A tap goes through the store, which reports the purchase as not paid, so nothing is
        // delivered and the StarterBundle flag stays 0.
        Assert.Contains("store: purchase of " + Purchaser.Instance.kProductIDPack1 + " not paid", Printed());
        Assert.Null(Shown("SuccessHUD"));
        Assert.Equal(0, PlayerPrefs.GetInt("StarterBundle"));
    }

    [Fact]
    public void AProcessedPurchaseDeliversTheStarterBundleKeptOnTheNextStart()
    {
        Saved(4, 0, 3);
        Start();
        Play("wait 1");
        double coins = Coins;
        Buy(Purchaser.Instance.kProductIDPack1);
        Play("wait 0.5");
        Assert.Equal(coins + 27 * 20000, Coins);
        Assert.Contains("Starter Bundle", Text("SuccessHUD/SuccessText"));
        Assert.Contains("ads: banner hidden", Printed());

        Restart();
        Play("wait 1");
        coins = Coins;
        Play("wait 2");
        // After the restart coins grow by 27 a second, so the 2 second wait adds 54, and ads stay
        // removed.
        Assert.Equal(coins + 2 * 27, Coins);
        Assert.True(Purchaser.Instance.IsAdsRemoved());
    }

    [Fact]
    public void GamerAndMasterBundlesRaiseTheBoardAndLendTheGoldenFinger()
    {
        Saved(4, 0, 0, 1, 3);
        Start();
        Play("wait 1");
        Buy(Purchaser.Instance.kProductIDPack2);
        Play("wait 0.5");
        // The gamer bundle sets the first three cells to kinds 2, 2 and 3, and the income is
        // recomputed to match the board.
        Assert.Equal(new[] { 2, 2, 3 }, new[] { MinionIn(1).Index, MinionIn(2).Index, MinionIn(3).Index });
        Assert.Equal(BoardRate, GameManager.Instance.CoinsSec, 6);
        int crates = Crates();
        Play("hold ClickerButton 1");
        Assert.Equal(crates + 1, Crates());

        Buy(Purchaser.Instance.kProductIDPack3);
        Play("wait 1");
        Assert.Equal(5, MinionIn(3).Index);
        Assert.Equal(BoardRate, GameManager.Instance.CoinsSec, 6);
        Assert.Equal(5, MinionsManager.Instance.LastUnlockedMinion);
        // Cell numbers show the kind plus one, so kind 5 reads "6".
        Assert.Equal("6", Cell(1).NumberText.text);
        Assert.Equal("6", Cell(3).NumberText.text);
    }

    [Fact]
    public void RestorePurchasesIsOnlyForApple()
    {
        Start();
        Play("tap SettingsButton", "tap RestorePurchasesButton");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Printed());
    }

    [Fact]
    public void LimitedOfferStartsAtKind4AndItsEndIsKept()
    {
        Saved(3, 0, 3, 3);
        Start();
        Play("wait 3");
        Assert.Null(Shown("LimitedOfferButton"));
        Discover();
        Assert.Equal("23h 59m", Text("LimitedOfferButton/TimerText"));
        string end = PlayerPrefs.GetString("LimitedOfferEndTime");
        // The end time is stored as DateTime.ToBinary in text form and must fall between 23.9 and
        // 24 hours ahead.
        Assert.InRange(DateTime.FromBinary(long.Parse(end)), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));

        Play("wait 20");
        Restart();
        Play("wait 4");
        Assert.NotNull(Shown("LimitedOfferButton"));
        // After 20 seconds and a restart the stored end is unchanged, so the offer is not started
        // again.
        Assert.Equal(end, PlayerPrefs.GetString("LimitedOfferEndTime"));
    }
}
