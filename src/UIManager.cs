/*
 * Holds references to the main HUD elements and formats coin values into them. Other managers call
 * these methods when totals or production change and turn the GameObjects on as the tutorial
 * unlocks them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : SingletonBehaviour<UIManager>
{
    public GameObject TotalCoinsGO;
    public GameObject CoinsSecGO;
    public GameObject LevelSystemGO;

    public Text TotalCoinsText;
    public Text CoinsSecText;

    public GameObject ShopButtonGO;

    public GameObject NotEnoughSpaceHUD;
    public Animator NotEnoughPanelAnimator;
    public Animator NotEnoughTitleAnimator;
    public Animator NotEnoughFullImgAnimator;

    public GameObject DoubleCoinsProductionButtonGO;
    public GameObject DoubledX2GO;
    public GameObject DoubledX2BoostActiveGO;
    public Color DoubledColor;

    [SerializeField]
    private List<GameObject> allPanels;

    public void DisplayTotalCoins(double totalCoins)
    {
        // Shows the total at once with NiceFormatCPS to 2 places; DisplayTotalCoinsWithLerp
        // animates from an old value instead.
        TotalCoinsText.text = Utilities.NiceFormatCPS(totalCoins, 2);
    }

    public void DisplayCoinsSec(double coinsSec)
    {
        double coins = coinsSec;

        // The 2x boost and the limited offer's 3x stack; with both, 10 coins/sec becomes 60.
        coins = DoubleCoinsProduction.Instance.IsActivated() ? coins * 2 : coins;
        coins = Purchaser.Instance.LimitedOfferBought ? coins * 3 : coins;

        // The color and both x2 indicators follow only the 2x boost. The limited offer's 3x
        // changes the number but not how it is marked.
        CoinsSecText.color = DoubleCoinsProduction.Instance.IsActivated() ? DoubledColor : Color.white;

        CoinsSecText.text = Utilities.NiceFormatCPS(coins, 2);

        DoubledX2GO.SetActive(DoubleCoinsProduction.Instance.IsActivated());
        DoubledX2BoostActiveGO.SetActive(DoubleCoinsProduction.Instance.IsActivated());
    }

    public void DisplayTotalCoinsWithLerp(double oldAmount, double newAmount)
    {
        GameAnims.lerpTextLabel(TotalCoinsText, oldAmount, newAmount, 0, null);
    }

    public bool AllPanelsClosed()
    {
        // Null entries are skipped, and activeSelf ignores parent state, so a panel counts as open
        // whenever its own flag is set. An empty list returns true.
        for (int i = 0; i < allPanels.Count; i++)
        {
            if (allPanels[i] != null && allPanels[i].gameObject.activeSelf)
            {
                return false;
            }
        }

        return true;
    }
}
