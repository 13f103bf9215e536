/*
 * Buys shop items with set coin amounts and checks the coins taken, the crate dropped, the new
 * price, the faded buttons, and the refusals for too few coins or a full board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingAnUnlockedItemDropsAShopCrateAndRaisesItsPrice()
    {
        Saved(0, 0);
        PlayerPrefs.SetString("TotalCoins", "1000");
        Start();
        Play("tap ShopButton", "tap ShopItem_1", "wait 1");
        // 1000 coins minus the first item's price of 100 leaves 900, and the price then reads 115.
        Assert.Equal(900, GameManager.Instance.TotalCoins);
        Crate crate = Map.Instance.Cells.Select(c => c.GetComponentInChildren<Crate>()).Single(c => c != null);
        Assert.True(crate.fromShop);
        Assert.Equal(0, crate.MinionIndex);
        Assert.Same(CratesManager.Instance.BoxFromShopSpr, crate.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal("115", Shop.Instance.MinionItemsLst[0].PriceText.text);
        Assert.Contains("sound: OnMinionBuy", Printed());

        Play("tap ShopItem_2");
        // Item 2 cannot be bought here, so the 900 coins remain.
        Assert.Equal(900, GameManager.Instance.TotalCoins);
    }

    [Fact]
    public void TooFewCoinsOrNoFreeCellSaySoAndUnaffordableItemsFade()
    {
        Saved(0, 0);
        PlayerPrefs.SetString("TotalCoins", "200");
        Start();
        Assert.Equal(1f, Shop.Instance.MinionItemsLst[0].BuyButtonImage.color.a);
        Assert.Equal(0.5f, Shop.Instance.MinionItemsLst[1].BuyButtonImage.color.a);
        Play("tap ShopButton", "tap ShopItem_1", "wait 1");
        // After the 100 coin buy only 100 remain, below the new 115 price, so the button fades to
        // half alpha.
        Assert.Equal(0.5f, Shop.Instance.MinionItemsLst[0].BuyButtonImage.color.a);
        Printed();
        Play("tap ShopItem_1");
        Assert.Contains("sound: NotEnough", Printed());

        GameManager.Instance.AddCoins(1000);
        // Five drops fill the free cells, so the purchase is refused and the 100 + 1000 = 1100
        // coins stay untouched.
        Play("key B", "key B", "key B", "key B", "key B", "tap ShopItem_1");
        Assert.NotNull(Shown("NotEnoughSpaceHUD"));
        Assert.Equal(1100, GameManager.Instance.TotalCoins);
    }
}
