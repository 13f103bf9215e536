using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop panel: each unlocked item sells a crate of its minion kind, and its price grows with
/// every purchase.
/// </summary>
public class Shop : SingletonBehaviour<Shop>
{
    public GameObject ShopHUD;
    public List<ShopItem> MinionItemsLst;
    public GameObject ExclamationGO;

    public double PriceGrowth = 1.15d;
    public double PriceDecrease = 0.8d;

    private double _priceFactor = 1d;

    private void Start()
    {
        // The first item is for sale from the start, so the tutorial can buy it.
        UnlockItem(0);
        CheckBuyButtonsTransparancy(GameManager.Instance.TotalCoins);
    }

    private double GetPrice(int index)
    {
        ShopItem item = MinionItemsLst[index];
        return item.BasePrice * System.Math.Pow(PriceGrowth, item.HowManyBought) * _priceFactor;
    }

    public void UnlockItem(int index)
    {
        MinionItemsLst[index].Unlocked = true;
        MinionItemsLst[index].LockedGO.SetActive(false);
    }

    public void OnClick_Buy(int index)
    {
        if (!MinionItemsLst[index].Unlocked)
        {
            return;
        }

        if (!Map.Instance.IsFreeCellAvailable())
        {
            UIManager.Instance.NotEnoughSpaceHUD.SetActive(true);
            UIManager.Instance.NotEnoughPanelAnimator.SetTrigger("Start");
            UIManager.Instance.NotEnoughTitleAnimator.SetTrigger("Start");
            UIManager.Instance.NotEnoughFullImgAnimator.SetTrigger("Start");
            return;
        }

        double price = GetPrice(index);
        if (GameManager.Instance.TotalCoins < price)
        {
            SoundManager.Instance.PlaySound(Sounds.NotEnough);
            return;
        }

        MinionItemsLst[index].HowManyBought++;
        // AddCoins rechecks the buttons, which also shows the new price.
        GameManager.Instance.AddCoins(-price);
        CratesManager.Instance.SpawnCrate(index, true);
        SoundManager.Instance.PlaySound(Sounds.OnMinionBuy);

        if (TutorialManager.Instance.currentStep == TutorialStep.UseYourCoins)
        {
            TutorialManager.Instance.OnMinionBuy();
        }
    }

    /// <summary>
    /// Refreshes every price text and fades the buy buttons that total cannot pay.
    /// </summary>
    public void CheckBuyButtonsTransparancy(double total)
    {
        for (int i = 0; i < MinionItemsLst.Count; i++)
        {
            double price = GetPrice(i);
            MinionItemsLst[i].PriceText.text = Utilities.NiceFormat(price, 2);

            Color color = MinionItemsLst[i].BuyButtonImage.color;
            color.a = total < price ? 0.5f : 1f;
            MinionItemsLst[i].BuyButtonImage.color = color;
        }
    }

    public bool IsEnoughCoinsToBuyAnyMinion()
    {
        for (int i = 0; i < MinionItemsLst.Count; i++)
        {
            if (MinionItemsLst[i].Unlocked && GameManager.Instance.TotalCoins >= GetPrice(i))
            {
                return true;
            }
        }
        return false;
    }

    public void ShowExclamation()
    {
        ExclamationGO.SetActive(true);
    }

    public void DecreaseAllPrices()
    {
        _priceFactor *= PriceDecrease;
        CheckBuyButtonsTransparancy(GameManager.Instance.TotalCoins);
    }
}
