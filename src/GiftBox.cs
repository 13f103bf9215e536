using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gift of coins that shows up Delay seconds after a new minion is discovered; worth
/// CoinsSecMultiplier times the coins/sec when opened.
/// </summary>
public class GiftBox : SingletonBehaviour<GiftBox>
{
    public GameObject GiftButtonGO;
    public GameObject GiftPanel;
    public Text AmountText;
    public float Delay = 60f;
    public double CoinsSecMultiplier = 120d;

    // True from the start of the wait until the gift is taken.
    private bool _isGiftPending;
    private double _amount;

    public void StartIfAvailable()
    {
        if (!_isGiftPending)
        {
            _isGiftPending = true;
            Invoke("ShowGiftButton", Delay);
        }
    }

    private void ShowGiftButton()
    {
        GiftButtonGO.SetActive(true);
    }

    public void OnClick_OpenGift()
    {
        _amount = GameManager.Instance.CoinsSec * CoinsSecMultiplier;
        AmountText.text = Utilities.NiceFormatCPS(_amount, 2);
        GiftPanel.SetActive(true);
        SoundManager.Instance.PlaySound(Sounds.OpenGiftPanel);
    }

    public void OnClick_TakeGift()
    {
        GameManager.Instance.AddCoins(_amount);
        SoundManager.Instance.PlaySound(Sounds.GotGift);
        GiftPanel.SetActive(false);
        GiftButtonGO.SetActive(false);
        _isGiftPending = false;
    }
}
