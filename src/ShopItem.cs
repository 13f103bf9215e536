using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop slot: item i sells a crate of minion kind i.
/// </summary>
[System.Serializable]
public class ShopItem
{
    public double BasePrice;
    public int HowManyBought;
    public bool Unlocked;

    public Image BuyButtonImage;
    public Text PriceText;
    public GameObject LockedGO;
}
