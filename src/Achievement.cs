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
    /// Each call adds one point; reaching Points[_currLevel] levels up, until the level passes the
    /// last tier and later points only count.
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
        if(_currLevel < Points.Length && _currPoints >= Points[_currLevel])
        {
            LevelUp();
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        // Past the last tier the slot keeps showing that tier.
        int level = Math.Min(_currLevel, Points.Length - 1);

        NameText.text = LevelNames[level];
        // Description shows the target of the current level, e.g. start "Merge" + " 10 " + end.
        DescriptionText.text = DescriptionStart + " " + Points[level].ToString() + " " + DescriptionEnd;

        // Stars are switched on for completed levels only; none are switched off here, so lowering
        // the level through SetCurrLevel leaves old stars lit.
        for (int i = 0; i < _currLevel; i++)
        {
            GoldStars[i].SetActive(true);
        }

        switch (level)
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

        // The reward of the tier just reached while it is available, else the next tier's.
        RewardText.text = _rewardAvailable ? Utilities.NiceFormatCPS(Rewards[_currLevel - 1], 2) : 
            Utilities.NiceFormatCPS(Rewards[level], 2);

        ButtonImage.sprite = _rewardAvailable ? Achievements.Instance.GreenButtonSpr :
            Achievements.Instance.GrayButtonSpr;

        ProgressText.text = _currPoints.ToString() + "/" + Points[level];

        // Fill can exceed 1 once points pass the final threshold.
        ProgressSliderImage.fillAmount = (float)_currPoints / Points[level];
    }

    private void LevelUp()
    {
        _currLevel++;

        _rewardAvailable = true;
        UpdateUI();

        Achievements.Instance.ExclamationGO.SetActive(true);
        // Popup shows the name of the new level, not the finished one; past the last, the last.
        Achievements.Instance.DisplayPopUp(LevelNames[Math.Min(_currLevel, LevelNames.Length - 1)]);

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
