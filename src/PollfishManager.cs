/*
 * Offers Pollfish surveys as a reward source. The SDK is initialized on enable and on each
 * orientation change, and a survey button is shown once the player qualifies. Update polls the
 * event listener; a finished survey grants a free GoldenFinger activation once per initialization.
 * Initializing again clears both the listener status and the reward flag. The component also sets
 * Time.timeScale to 0 or 1 from the pause state on every frame.
 */
using UnityEngine;

public class PollfishManager : SingletonBehaviour<PollfishManager>
{
    public GameObject Button;
    public GameObject PollfishSuccessPanel;

    private string apiKey;

    private bool ispaused;
    private int currentScreenOrientation;

    // Pollfish Session Parameters

    // Indicator Padding: padding from the edges of the screen
    private int indPadding = 10;

    // Debug Mode
    private bool debugMode;

    // Custom Mode: Show or hide Pollfish programmatically when needed
    private bool customMode = true;

    private Position pollfishPosition = Position.MIDDLE_LEFT;

    private bool allowDisplayButton;

    private bool _userGotReward;


    // Use this for initialization
    void Start ()
    {
        Invoke("CheckIfAvailable", 5f);

        // Players who have already discovered the sticky finger get the button on the next
        // initialization without the minion check.
        if (PlayerPrefs.GetInt("StickyFingerDiscovered") == 1)
        {
            allowDisplayButton = true;
        }
     }

    void CheckIfAvailable()
    {
        // This runs 5 seconds after Start. With more than 6 unlocked minions, the button is
        // offered 15 seconds later.
        if (MinionsManager.Instance.LastUnlockedMinion > 6)
        {
            allowDisplayButton = true;

            Invoke("DisplayButton", 15f);
        }
    }

    public void DisplayButton()
    {
        // The button stays hidden while the free GoldenFinger mode is active or when Pollfish
        // reports no survey present.
        if (!GoldenFinger.Instance.IsForFreeActivated() && Pollfish.IsPollfishPresent())
        {
            print("DisplayButton");

            Button.SetActive(true);
        }
    }
	
	void OnApplicationPause(bool pause)
	{
		Debug.Log("PollfishDemo - OnApplicationPaused: " + pause);
		if (pause) {
			ispaused = true;
		} else {
			ispaused = false;
		}
	}

	// Update is called once per frame
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Pollfish.ShouldQuit();
		}

		// Time.timeScale is overwritten on every frame, so any other code that changes the time
		// scale is reset on this component's next Update.
		if (!ispaused) {
			Time.timeScale = 1;
		} else if (ispaused) {
			Time.timeScale = 0;
		}

		// The stored value starts at 0, so the first frame whose Screen.orientation converts to a
		// non-zero int triggers another initialization.
		if (currentScreenOrientation != (int) Screen.orientation) {
			currentScreenOrientation = (int) Screen.orientation;
			initializePollfish();
		}
        
        // For Custom Integration please consider checking if a survey has been completed (PollfishEventListener.isSurveyCompleted()) and then act accordingly.

        if (PollfishEventListener.isSurveyCompleted())
        {
            GiveReward();
        }
    }

    void GiveReward()
    {
        // isSurveyCompleted stays true until resetStatus runs, so this flag stops the reward
        // repeating every frame. The initializePollfish call scheduled 10 seconds later clears
        // both.
        if (!_userGotReward)
        {
            AnalyticsManager.Instance.SendEvent(AnalyticsEvent.CompletePollfishSurvey);

            Button.SetActive(false);
            AdsManager.Instance.ShowBanner();
            Invoke("initializePollfish", 10f);

            _userGotReward = true;

            GoldenFinger.Instance.ActivateFromPollfish = true;

            GoldenFinger.Instance.OnClick_TryForFree();

            PollfishSuccessPanel.SetActive(true);

            SoundManager.Instance.PlaySound(Sounds.OpenGiftPanel);
        }
    }

    public void OnEnable()
	{
		Debug.Log("PollfishDemo - onEnabled called");

		//api for rewarded uk market
		apiKey = "YOUR_POLLFISH_API_KEY";

		//initialize Pollfish
		initializePollfish();
	}

	public void initializePollfish()
	{
		Pollfish.PollfishInitFunction((int)pollfishPosition, indPadding, apiKey, debugMode, customMode);
		PollfishEventListener.resetStatus();

		if (customMode) {
			Pollfish.HidePollfish();
		}

        if (allowDisplayButton)
        {
            DisplayButton();
        }

        _userGotReward = false;
    }

    public void OnClick_ShowPollfish()
    {
        AdsManager.Instance.HideBanner();

        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.StartPollfishSurvey);

        Pollfish.ShowPollfish();
    }

    public void DisplayButtonWithDelay()
    {
        print("DisplayButtonWithDelay");

        allowDisplayButton = true;

        Invoke("DisplayButton", 90f);
    }
}
