using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Achievement
{
    public AchievementsEnum AchievementsEnum;

    public string[] LevelNames;
    public double[] Rewards;
    public int[] Points;
    public string DescriptionStart;
    public string DescriptionEnd;

    public Text NameText;
    public Text DescriptionText;

    public GameObject[] GoldStars;
    public Image CupImage;
    public Text RewardText;

    public Image ButtonImage;

    public Text ProgressText;
    public Image ProgressSliderImage;

    //RUNTIME VARIABLES
    private int _currLevel;
    private int _currPoints;
    private bool _rewardAvailable;

    /// <summary>
    /// Each call adds one point; reaching Points[_currLevel] levels up, so Points must have an
    /// entry for every level up to 2.
    /// </summary>
    public void Increase()
    {
        //quick fix for resend edited packages
        if(AchievementsEnum == AchievementsEnum.MergerExplorer && _currPoints == 0)
        {
            // For MergerExplorer a first call moves points from 0 to 2, not 1.
            _currPoints = 1;
        }

        _currPoints++;

        // Comparison is against the threshold of the level before LevelUp raises it; the counter
        // is not reset, so later levels need totals above earlier ones.
        if(_currPoints >= Points[_currLevel])
        {
            LevelUp();
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        NameText.text = LevelNames[_currLevel];
        // Description shows the target of the current level, e.g. start "Merge" + " 10 " + end.
        DescriptionText.text = DescriptionStart + " " + Points[_currLevel].ToString() + " " + DescriptionEnd;

        // Stars are switched on for completed levels only; none are switched off here, so lowering
        // the level through SetCurrLevel leaves old stars lit.
        for (int i = 0; i < _currLevel; i++)
        {
            GoldStars[i].SetActive(true);
        }

        switch (_currLevel)
        {
            case 0:
                CupImage.sprite = Achievements.Instance.BronzeCupSpr;
                break;
            case 1:
                CupImage.sprite = Achievements.Instance.SilverCupSpr;
                break;
            case 2:
                CupImage.sprite = Achievements.Instance.GoldCupSpr;
                break;
        }

        //quick not fix, if last level reward = first's level reward
        RewardText.text = _rewardAvailable ? Utilities.NiceFormatCPS(Rewards[_currLevel - 1], 2) : 
            Utilities.NiceFormatCPS(Rewards[_currLevel], 2);

        ButtonImage.sprite = _rewardAvailable ? Achievements.Instance.GreenButtonSpr :
            Achievements.Instance.GrayButtonSpr;

        ProgressText.text = _currPoints.ToString() + "/" + Points[_currLevel];

        // Fill can exceed 1 once points pass the final threshold, since level is capped at 2.
        ProgressSliderImage.fillAmount = (float)_currPoints / (float)Points[_currLevel];
    }

    private void LevelUp()
    {
        _currLevel++;

        //quick fix for achivements, who doesnt have three levels
        if (_currLevel > 2)
            _currLevel = 2;

        _rewardAvailable = true;
        UpdateUI();

        Achievements.Instance.ExclamationGO.SetActive(true);
        // Popup shows the name of the new level, not the finished one.
        Achievements.Instance.DisplayPopUp(LevelNames[_currLevel]);

        SoundManager.Instance.PlaySound(Sounds.AchievementUnlocked);
    }

    //From achievements slots buttons
    public void GetReward()
    {
        // Pays only once per unlock; the flag is cleared before the UI refresh so the button turns
        // gray.
        if (_rewardAvailable)
        {
            GameManager.Instance.AddCoins(Rewards[_currLevel - 1]);
            _rewardAvailable = false;
            UpdateUI();

            SoundManager.Instance.PlaySound(Sounds.AchievementGetReward);

            Effects.Instance.CoinsBoostEffect.SetActive(true);
        }
    }

    public int GetCurrLevel() { return _currLevel; }
    public int GetCurrPoints() { return _currPoints; }
    public bool GetRewardAvailable() { return _rewardAvailable; }

    /// <summary>
    /// Setters skip UpdateUI; call UpdateAllAchievements after loading saved state.
    /// </summary>
    public void SetCurrLevel(int level) { _currLevel = level; }
    public void SetCurrPoints(int points) { _currPoints = points; }
    public void SetRewardAvailable(bool available) { _rewardAvailable = available; }
}
