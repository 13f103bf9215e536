/*
 * Shows the share reward one second after it is handed over. On claim, it plays the coin effect,
 * sound and analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareReward : MonoBehaviour
{
    [SerializeField] private GameObject rewardPanel;
    [SerializeField] private Text rewardText;
    [SerializeField] private RewardEffect rewardEffect;
    [SerializeField] private GameObject rewardCoin;


    double shareReward;

    public void ShowRewardPanelWithDelay(double shareReward)
    {
        this.shareReward = shareReward;

        Invoke("ShowRewardPanel", 1f);
    }

    private void ShowRewardPanel()
    {
        rewardPanel.SetActive(true);

        rewardCoin.SetActive(true);

        rewardText.text = Utilities.NiceFormatCPS(shareReward, 2);
    }

    public void OnClick_GetReward()
    {
        SingletonBehaviour<Effects>.Instance.CoinsBoostEffect.SetActive(true);

        SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.AchievementGetReward);

        SingletonBehaviour<AnalyticsManager>.Instance.SendEvent(AnalyticsEvent.ShareSuccessful);

        rewardCoin.SetActive(false);
     
        // RewardEffect receives the target total, current coins plus the reward, not the reward
        // alone.
        rewardEffect.PlayRewardEffect(SingletonBehaviour<GameManager>.Instance.TotalCoins + shareReward); 
      
    }
}
