/*
 * Acts as the shared hub for the Achievement entries in AchievementsLst. It holds the cup and
 * button sprites they read when redrawing, plus the exclamation marker and popup they trigger on
 * level up. Increments and reward claims are routed to the entry whose enum matches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Achievements : SingletonBehaviour<Achievements>
{
    public List<Achievement> AchievementsLst;

    public Sprite BronzeCupSpr;
    public Sprite SilverCupSpr;
    public Sprite GoldCupSpr;
    public Sprite GreenButtonSpr;
    public Sprite GrayButtonSpr;

    public GameObject AchievementsButton;
    public GameObject ExclamationGO;

    public ScrollRect ScrollRect;

    public Text PopUpText;
    public Animator PopUpAnimator;

    public void EnableScrollRectExecute()
    {
        // Invoke finds the method by its string name, so renaming EnableScrollRectWithDelay breaks
        // this call without a compile error.
        Invoke("EnableScrollRectWithDelay", 0.5f);
    }

    private void EnableScrollRectWithDelay()
    {
        ScrollRect.enabled = true;
    }

    public void DisableScrollRect()
    {
        ScrollRect.enabled = false;
    }

    private void Start()
    {
        // Init runs 0.2 s after Start, and the achievements button is shown only if the tutorial
        // step is already Finished at that moment.
        Invoke("Init", 0.2f);
    }

    private void Init()
    {
        if (TutorialManager.Instance.currentStep == TutorialStep.Finished)
        {
            AchievementsButton.SetActive(true);
        }
    }

    public void UpdateAllAchievements()
    {
        for (int i = 0; i < AchievementsLst.Count; i++)
        {
            AchievementsLst[i].UpdateUI();
        }
    }

    public void OnClick_GetReward(string achievement)
    {
        // The string from the slot button must equal the enum member's name exactly, for example
        // "Unpacker".
        AchievementsLst.Find(x => x.AchievementsEnum.ToString() == achievement).GetReward();
    }

    public void Increase(AchievementsEnum achievement)
    {
        AchievementsLst.Find(x => x.AchievementsEnum == achievement).Increase();
    }

    [ContextMenu("Test_MergerExplorerIncrease")]
    public void Test_MergerExplorerIncrease()
    {
        AchievementsLst[0].Increase();
    }

    public void DisplayPopUp(string achievementName)
    {
        PopUpText.text = achievementName;
        // The popup text changes at once, but its animation is triggered 2 s later.
        Invoke("DisplayPopUpWithDelay", 2f);
    }

    private void DisplayPopUpWithDelay()
    {
        PopUpAnimator.SetTrigger("Start");
    }
}
