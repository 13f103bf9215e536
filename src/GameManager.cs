/*
 * Holds total coins and coins per second and pushes each change to the UI; AddCoins also refreshes
 * shop button transparency.
 */
using UnityEngine;

public class GameManager : SingletonBehaviour<GameManager>
{
    public double TotalCoins;
    public double CoinsSec;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //this is needed for PC
        Application.targetFrameRate = 40;
    }

    public void AddCoins(double coins)
    {
        TotalCoins += coins;
        UIManager.Instance.DisplayTotalCoins(TotalCoins);

        Shop.Instance.CheckBuyButtonsTransparancy(TotalCoins);
    }

    public void AddCoinsSec(double cps)
    {
        CoinsSec += cps;
        // Half the stored rate is displayed, so a CoinsSec of 10 shows as 5.
        UIManager.Instance.DisplayCoinsSec(CoinsSec / 2d);
    }
}
