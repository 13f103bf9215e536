/*
 * Runs the tap-driven crate timer. Each tap subtracts one second from a countdown while Update
 * subtracts real time. At zero a crate is spawned and the countdown restarts from
 * _destinationSeconds. If no free cell remains after a spawn, the timer stops and the full label
 * appears. Holding the button with golden finger active repeats a one-second subtraction every 0.1
 * s until release.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clicker : SingletonBehaviour<Clicker>
{
    public GameObject ClickerGO;
    public Image SliderImg;
    public GameObject SecondsGO;
    public Text SecondsText;

    public GameObject FullTextGO;

    public bool GoldenFingerActivated = false;

    private bool _isActivated = false;
    /// <summary>
    /// Both values default to 10 s, and OnBuyFasterCrates lowers the target to 5 s.
    /// </summary>
    private float _currTimer = 10f;
    private float _destinationSeconds = 10f;

    private void Start()
    {
        // A PlayerPrefs flag equal to 1 enables the matching upgrade at startup, and a missing key
        // reads as 0.
        if(PlayerPrefs.GetInt("FasterCrates") == 1)
        {
            OnBuyFasterCrates();
        }

        //check limited offer or buy golden finger
        if (PlayerPrefs.GetInt("LimitedOffer") == 1 
            || PlayerPrefs.GetInt("GoldenFinger") == 1)
        {
            GoldenFingerActivated = true;
        }
    }

    public void OnBuyFasterCrates()
    {
        _destinationSeconds = 5f;
    }

    public void StartTimer()
    {
        if (!_isActivated)
        {
            _currTimer = _destinationSeconds;
            _isActivated = true;

            SecondsGO.SetActive(true);
            FullTextGO.SetActive(false);
        }
    }

    private void StopTimer()
    {
        _isActivated = false;
        SecondsGO.SetActive(false);
    }

    public void OnClick()
    {
        //start timer on first click, because if timer started on the start 
        //it was confusing for new players
        if (TutorialManager.Instance.currentStep == TutorialStep.RepeatedlyTapDoDrop)
        {
            StartTimer();
        }

        if (_isActivated)
        {
            // Each tap removes a full second. With a 10 s target, three taps plus 2 s of waiting
            // leave 5 s, a fill of 0.5 and a label of "5".
            _currTimer--;

            //play sound
            SoundManager.Instance.PlaySound(Sounds.Clicker);

            Achievements.Instance.Increase(AchievementsEnum.GottaTapFast);
        }

        FingerHelper.Instance.ResetFingerTimer();
    }

    private void Update()
    {
        if (_isActivated)
        {
            if (_currTimer > 0)
            {
                _currTimer -= Time.deltaTime;
                SliderImg.fillAmount = 1 - _currTimer / _destinationSeconds;
                SecondsText.text = ((int)_currTimer).ToString();
            }
            if (_currTimer <= 0)
            {
                // Owning MysteryCherlock makes every timed crate index 2 instead of 0.
                if (Purchaser.Instance.MysteryCherlockBought)
                {
                    CratesManager.Instance.SpawnCrate(2);
                }
                else
                {
                    CratesManager.Instance.SpawnCrate(0);
                }

                // SpawnCrate itself does nothing on a full board, and this check stops the timer
                // so the countdown pauses until StartTimer is called again.
                if (!Map.Instance.IsFreeCellAvailable())
                {
                    StopTimer();
                    SliderImg.fillAmount = 1;
                    FullTextGO.SetActive(true);
                }

                _currTimer = _destinationSeconds;

                if (TutorialManager.Instance.currentStep == TutorialStep.RepeatedlyTapDoDrop)
                {
                    TutorialManager.Instance.OnDropCrateWithTaps();
                }
            }
        }
    }

    public void OnDown()
    {
        if (_isActivated)
        {
            ClickerGO.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        }
        if (GoldenFingerActivated)
        {
            // CheatClick runs every 0.1 s and removes 1 s per call, so holding drains about ten
            // seconds per real second; unlike taps, it does not count toward the achievement.
            InvokeRepeating("CheatClick", 0f, 0.1f);
        }
    }

    public void OnUp()
    {
        if (_isActivated)
        {
            ClickerGO.transform.localScale = Vector3.one;
        }

        // Cancelling here is what ends the repeat, and CancelInvoke with nothing pending does
        // nothing.
        CancelInvoke("CheatClick");
    }

    private void CheatClick()
    {
        if (_isActivated && _currTimer > 0)
        {
            _currTimer--;

            SliderImg.fillAmount = 1 - _currTimer / _destinationSeconds;
            SecondsText.text = ((int)_currTimer).ToString();

            SoundManager.Instance.PlaySound(Sounds.Clicker);
        }
    }

    public void ForseStopGoldenFinger()
    {
        // Stops a held golden-finger repeat only when golden finger is active and Purchaser does
        // not report GoldenFingerBought.
        if (GoldenFingerActivated && !Purchaser.Instance.GoldenFingerBought)
        {
            CancelInvoke("CheatClick");
            OnUp();
        }
    }
}
