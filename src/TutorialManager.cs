/*
 * Drives the first-session tutorial as a linear state machine whose step is saved to PlayerPrefs
 * on each transition. Start reads the saved step, rebuilds the board state that step needs and
 * replays the matching transition handler. Game code then calls the On... handlers as the player
 * acts; each one swaps the speech panels in stepsGO, sends an analytics event and saves. For the
 * early steps, Update counts idle time and after 10 seconds performs the expected action itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps are stored as their int values, compared with &lt; and &gt;, and advanced with ++. The
/// declaration order is therefore the tutorial order, and reordering it would change what saved
/// progress means.
/// </summary>
public enum TutorialStep
{
    Welcome,
    TapToOpenCrates,
    LetsDoItAgain,
    IdenticalCanBeMerged,
    DisplayAnimation,
    RepeatedlyTapDoDrop,
    WaitingBeforeShop,
    OpenTheShop,
    UseYourCoins,
    Finished
}

public class TutorialManager : SingletonBehaviour<TutorialManager>
{
    public TutorialStep currentStep;

    public GameObject[] stepsGO;

    public GameObject ShopBackButtonGO;

    private float _timer;

    private bool _minionsWithTimerMerged;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so a new player starts at Welcome.
        currentStep = (TutorialStep)PlayerPrefs.GetInt("TutorialStep");

        switch (currentStep)
        {
            case TutorialStep.Welcome:
                {
                    stepsGO[0].SetActive(true);
                    break;
                }
            case TutorialStep.TapToOpenCrates:
                {
                    OnClick_Next();
                    break;
                }
            // Restoring a step spawns the minions the earlier steps had produced, then calls the
            // handler that enters the step. That handler sets the same step again, re-saves it and
            // spawns its crate again.
            case TutorialStep.LetsDoItAgain:
                {
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[1]);
                    OnFirstCrateUnlock();
                    break;
                }
            case TutorialStep.IdenticalCanBeMerged:
                {
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[1]);
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[2]);
                    OnSecondCrateUnlock();
                    break;
                }
            // Both animation steps resume at DisplayAnimation through OnMinionsMerged, so the
            // animation panel is shown again.
            case TutorialStep.DisplayAnimation:
                {
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[2], null, 1);
                    OnMinionsMerged();
                    break;
                }
            case TutorialStep.RepeatedlyTapDoDrop:
                {
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[2], null, 1);
                    OnMinionsMerged();
                    break;
                }
            // Every step from WaitingBeforeShop on ends the tutorial at once through OnMinionBuy.
            case TutorialStep.WaitingBeforeShop:
                {
                    MinionsManager.Instance.SpawnMinionExecute(Map.Instance.Cells[2], null, 1);
                    OnMinionBuy();
                    break;
                }
            case TutorialStep.OpenTheShop:
                {
                    OnMinionBuy();
                    break;
                }
            case TutorialStep.UseYourCoins:
                {
                    OnMinionBuy();
                    break;
                }
            case TutorialStep.Finished: OnMinionBuy(); break;
        }

        // By this point the switch has already moved currentStep: RepeatedlyTapDoDrop has become
        // DisplayAnimation and all later steps have become Finished, so this block runs only for
        // the Finished value.
        if (currentStep > TutorialStep.DisplayAnimation)
        {
            UIManager.Instance.TotalCoinsGO.SetActive(true);
            UIManager.Instance.CoinsSecGO.SetActive(true);
            UIManager.Instance.LevelSystemGO.SetActive(true);
            UIManager.Instance.ShopButtonGO.SetActive(true);

            Clicker.Instance.ClickerGO.SetActive(true);
            Clicker.Instance.StartTimer();

            if (currentStep != TutorialStep.Finished && GameManager.Instance.TotalCoins < 150)
            {
                GameManager.Instance.TotalCoins = 150;
            }
        }

        if (currentStep == TutorialStep.Finished)
        {
            UIManager.Instance.DoubleCoinsProductionButtonGO.SetActive(true);
        }
    }

    /// <summary>
    /// Also reached from Start and from the 10-second idle timeout in Update. Resetting _timer
    /// gives the next step its own 10 seconds.
    /// </summary>
    public void OnClick_Next()
    {
        currentStep = TutorialStep.TapToOpenCrates;
        _timer = 0;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_1_TapToOpenCrates);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[0].SetActive(false);
        stepsGO[1].SetActive(true);

        CratesManager.Instance.SpawnCrate(0,false);

        SoundManager.Instance.PlaySound(Sounds.ShowSpeech);
    }

    public void OnFirstCrateUnlock()
    {
        currentStep = TutorialStep.LetsDoItAgain;
        _timer = 0;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_2_LetsDoItAgain);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[1].SetActive(false);
        stepsGO[2].SetActive(true);

        CratesManager.Instance.SpawnCrate(0,false);

        SoundManager.Instance.PlaySound(Sounds.ShowSpeech);
    }

    public void OnSecondCrateUnlock()
    {
        currentStep = TutorialStep.IdenticalCanBeMerged;
        _timer = 0;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_3_IdenticalCanBeMerged);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[2].SetActive(false);
        stepsGO[3].SetActive(true);

        // Dragging is enabled only now, for every minion MinionsManager holds, so the player can
        // drag the two unboxed minions together.
        for (int i = 0; i < MinionsManager.Instance.Minions.Count; i++)
        {
            MinionsManager.Instance.Minions[i].GetComponent<Minion>().CanDrag = true;
        }

        SoundManager.Instance.PlaySound(Sounds.ShowSpeech);
    }

    public void OnMinionsMerged()
    {
        currentStep = TutorialStep.DisplayAnimation;
        _timer = 0;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_4_RepeatedlyTapDoDrop);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[3].SetActive(false);

        // The step stays DisplayAnimation until AnimationWasWatched. The TutorialAnimationPanel
        // must sit on this same GameObject for GetComponent to find it.
        GetComponent<TutorialAnimationPanel>().DisplayPanelExecute();

    }

    /// <summary>
    /// The new step is kept in memory but not saved, so a restart before the crate drop resumes at
    /// DisplayAnimation. The message appears 1 second later.
    /// </summary>
    public void AnimationWasWatched()
    {
        currentStep = TutorialStep.RepeatedlyTapDoDrop;

        Invoke("ShowTapToDropMessageWithDelay", 1f);
    }

    public void ShowTapToDropMessageWithDelay()
    {
        currentStep = TutorialStep.RepeatedlyTapDoDrop;

        stepsGO[4].SetActive(true);

        Clicker.Instance.ClickerGO.SetActive(true);

        SoundManager.Instance.PlaySound(Sounds.ShowSpeech);
    }

    public void OnDropCrateWithTaps()
    {
        // Advances by one from whatever the current step is, which from RepeatedlyTapDoDrop gives
        // WaitingBeforeShop.
        currentStep++;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_5_WaitingBeforeShop);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[4].SetActive(false);

        UIManager.Instance.TotalCoinsGO.SetActive(true);
        UIManager.Instance.CoinsSecGO.SetActive(true);
        UIManager.Instance.LevelSystemGO.SetActive(true);
    }

    public void DisplayShopMessage()
    {
        // The shop message and the OpenTheShop step follow 5 seconds later.
        Invoke("DisplayShopMessageWithDelay", 5f);
    }

    private void DisplayShopMessageWithDelay()
    {
        stepsGO[5].SetActive(true);
        UIManager.Instance.ShopButtonGO.SetActive(true);

        currentStep = TutorialStep.OpenTheShop;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_6_OpenTheShop);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        // Tops coins up to a floor of 655: a balance of 400 becomes 655, and 1000 is left as is.
        if (GameManager.Instance.TotalCoins < 655)
        {
            GameManager.Instance.TotalCoins = 655;
        }

        SoundManager.Instance.PlaySound(Sounds.ShowSpeech);
    }

    public void OnClick_Shop()
    {
        // Only the first shop click during OpenTheShop advances, and the ++ gives UseYourCoins.
        // Hiding the shop back button keeps the shop open until OnMinionBuy shows the button
        // again.
        if (currentStep == TutorialStep.OpenTheShop)
        {
            stepsGO[5].SetActive(false);
            stepsGO[6].SetActive(true);

            currentStep++;

            AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_7_UseYourCoins);

            PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

            ShopBackButtonGO.SetActive(false);

            SoundManager.Instance.PlaySound(Sounds.ShowSpeech);

            AdsManager.Instance.ShowBannerAfterTutorial();
        }
    }

    public void OnMinionBuy()
    {
        // Sets Finished whatever the current step is, which lets Start use it to finish any saved
        // step from WaitingBeforeShop on.
        currentStep = TutorialStep.Finished;

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Tutorial_8_Finished);

        PlayerPrefs.SetInt("TutorialStep", (int)currentStep);

        stepsGO[6].SetActive(false);

        ShopBackButtonGO.SetActive(true);
        Shop.Instance.ShopHUD.SetActive(false);

        UIManager.Instance.DoubleCoinsProductionButtonGO.SetActive(true);

        CoinsBox.Instance.StartTimerWithDelay();

        Achievements.Instance.AchievementsButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Idle time is counted only before RepeatedlyTapDoDrop, and each handler that enters one
        // of those steps resets it.
        if (currentStep < TutorialStep.RepeatedlyTapDoDrop)
        {
            _timer += Time.deltaTime;
        }

        if (currentStep == TutorialStep.Welcome && _timer > 10)
        {
            OnClick_Next();
        }
        else if (currentStep == TutorialStep.TapToOpenCrates && _timer > 10)
        {
            // If cell 1 has no crate yet, nothing happens and the check repeats each frame until
            // one appears.
            if (Map.Instance.Cells[1].GetComponentInChildren<Crate>() != null)
            {
                Map.Instance.Cells[1].GetComponentInChildren<Crate>().OnClick_Unbox();
                OnFirstCrateUnlock();
            }
        }
        else if (currentStep == TutorialStep.LetsDoItAgain && _timer > 10)
        {
            if (Map.Instance.Cells[2].GetComponentInChildren<Crate>() != null)
            {
                Map.Instance.Cells[2].GetComponentInChildren<Crate>().OnClick_Unbox();
                OnSecondCrateUnlock();
            }
        }
        else if (currentStep == TutorialStep.IdenticalCanBeMerged && _timer > 10)
        {
            // automatically merge unicorns

            Minion m1 = Map.Instance.Cells[1].GetComponentInChildren<Minion>();
            Minion m2 = Map.Instance.Cells[2].GetComponentInChildren<Minion>();

            if (m1 != null && m2 != null)
            {
                // Moves m1 by deltaTime*2 of the remaining distance each frame, about 3% at 60
                // fps, and schedules a merge on every frame. The _minionsWithTimerMerged flag lets
                // only the first scheduled call act.
                m1.transform.position = Vector3.Lerp(m1.transform.position, m2.transform.position, Time.deltaTime * 2f);

                m1.StartDragFromTutorial();

                Invoke("MergeMinionsWithTimer", 1f);
            }
        }
    }

    private void MergeMinionsWithTimer()
    {
        // The flag is set before the cell 2 check, so if cell 2 is empty at that moment no later
        // call retries, and the automatic merge happens at most once per session.
        if (!_minionsWithTimerMerged)
        {
            _minionsWithTimerMerged = true;

            Minion m = Map.Instance.Cells[2].GetComponentInChildren<Minion>();

            if (m != null)
            {
                print("4.3");

                // This also requires a minion still in cell 1; only cell 2 is checked for null.
                Map.Instance.Cells[1].GetComponentInChildren<Minion>().EndDragFromTutorial();

                Map.Instance.Cells[2].GetComponent<Cell>().OnDropFromTutorial();
            }
        }
    }
}
