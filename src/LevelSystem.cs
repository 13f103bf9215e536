/*
 * Tracks the player's level progress. AddProgressPoints adds to CurrentProgress and levels up when
 * the total meets the LevelsPoints threshold for the current level, after which the bar, label and
 * star animation refresh. A level up notifies the map, counts the NoviceMerger achievement and
 * shows a level-up panel whose intro animations play in sequence. Only after the intro finishes
 * can a tap or any key close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSystem : SingletonBehaviour<LevelSystem>
{
    public Image SliderImg;
    public Text LevelText;
    public Text ProgressText;
    public List<int> LevelsPoints;

    public GameObject LevelUpHUD;
    public Animator StarAnimator;

    public Animator TitleAnim;
    public Animator StarAnim;
    public Animator MoreSpaceAnim;
    public Animator TapToContAnim;

    public Text LevelNumberText;

    public int CurrentLevel = 0;
    public int CurrentProgress;

    //at first time this var is false to disable level up panel after game start
    private bool _canClosePanel;

    public void AddProgressPoints(int points)
    {
        CurrentProgress += points;

        // Progress resets to zero on level up, so overflow is dropped: with a threshold of 10,
        // progress 8 plus 5 gives level 1 with progress 0. Only one level is gained per call, and
        // LevelsPoints must have an entry for the new level.
        if (CurrentProgress >= LevelsPoints[CurrentLevel])
        {
            LevelUp();
        }

        UpdateLevelUI();
        Invoke("PlayStarBounceAnimation", 0.5f);
    }

    private void PlayStarBounceAnimation()
    {
        StarAnimator.SetTrigger("Start");
    }

    public void UpdateLevelUI()
    {
        ProgressText.text = CurrentProgress.ToString() + "/" + LevelsPoints[CurrentLevel];
        SliderImg.fillAmount = (float)CurrentProgress / LevelsPoints[CurrentLevel];
        LevelText.text = (CurrentLevel + 1).ToString();
    }

    [ContextMenu("LevelUp")]
    private void LevelUp()
    {
        CurrentLevel++;
        CurrentProgress = 0;

        Map.Instance.OnLevelUp(CurrentLevel);

        if (MinionsManager.Instance.IsNewMinionDiscoveredActivated() == false)
        {
            ShowLevelUpHUD();
        }
        else
        {
            // When a new-minion discovery is active, the panel waits 2.5 s instead of opening at
            // once.
            Invoke("ShowLevelUpHUD", 2.5f);
        }

        Achievements.Instance.Increase(AchievementsEnum.NoviceMerger);
        StarAnimator.SetTrigger("Start");

        print("LEVEL: " + CurrentLevel);
    }

    private IEnumerator LevelUpCoroutine()
    {
        TitleAnim.SetTrigger("Start");
        StarAnim.SetTrigger("Start");

        yield return new WaitForSeconds(1f);

        MoreSpaceAnim.SetTrigger("Start");
        SoundManager.Instance.PlaySound(Sounds.ClosePanel);

        yield return new WaitForSeconds(0.5f);

        TapToContAnim.SetTrigger("Start");
        // Closing becomes possible only after the full 1.5 s intro, since _canClosePanel stays
        // false until this point.
        _canClosePanel = true;
    }

    //From popup
    public void OnClick_CloseLevelUp()
    {
        if (_canClosePanel)
        {
            StartCoroutine(CloseLevelUp());
        }
    }

    private IEnumerator CloseLevelUp()
    {
        TapToContAnim.SetTrigger("Back");
        MoreSpaceAnim.SetTrigger("Back");
        StarAnim.SetTrigger("Back");
        TitleAnim.SetTrigger("Back");

        // The flag is cleared before the 0.5 s wait so that repeated taps cannot start a second
        // close.
        _canClosePanel = false;

        SoundManager.Instance.PlaySound(Sounds.GotNewMinion);

        yield return new WaitForSeconds(0.5f);

        LevelUpHUD.SetActive(false);
    }

    [ContextMenu("ShowLevelUp")]
    private void ShowLevelUpHUD()
    {
        LevelUpHUD.SetActive(true);
        LevelNumberText.text = (CurrentLevel + 1).ToString();

        StartCoroutine(LevelUpCoroutine());
    }

    private void Update()
    {
        //for tests
        if (Input.GetKeyDown(KeyCode.L))
        {
            // L triggers a level up directly, bypassing progress points.
            LevelUp();
        }

        // While the panel is closable, any key press closes it just as a tap does.
        if (Input.anyKeyDown && _canClosePanel)
        {
            OnClick_CloseLevelUp();
        }
    }
}
