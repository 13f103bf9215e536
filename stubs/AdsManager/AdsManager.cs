// Stand-in for the ad network: the banner, shown or hidden.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    // No banner once the player has paid to remove ads.
    public void ShowBanner()
    {
        if (Purchaser.Instance.IsAdsRemoved())
            return;
        Console.WriteLine("ads: banner shown");
    }

    public void HideBanner()
    {
        Console.WriteLine("ads: banner hidden");
    }

    // The first banner, once the tutorial is over.
    public void ShowBannerAfterTutorial()
    {
        ShowBanner();
    }
}
