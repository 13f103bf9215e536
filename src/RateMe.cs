/*
 * Shows the rate-me panel and remembers, through the RatePressed PlayerPrefs key, whether the
 * player has pressed the rate button. RateMeBoxSpawner reads that flag to stop dropping rate
 * boxes.
 */
using UnityEngine;

public class RateMe : SingletonBehaviour<RateMe>
{
    public GameObject Panel;
    public GameObject CloseButton;

    public Animator TitleAnimator;

    private bool _rateButtonPressed;

    private void Start()
    {
        _rateButtonPressed = (PlayerPrefs.GetInt("RatePressed") == 0) ? false : true;
    }

    public bool IsRateButtonPressedBefore()
    {
        return _rateButtonPressed;
    }

    public void DisplayPanel()
    {
        Panel.SetActive(true);
        Panel.GetComponentInChildren<Animator>().SetTrigger("Open");

        // Close button isn't interactable for some seconds, to accidently don't close it
        SingletonBehaviour<DeactivateGOWithDelay>.Instance.OnClick_Activate(CloseButton);

        // Fire Shadow effect
        TitleAnimator.SetTrigger("Start");
    }

    public void OnClick_Rate()
    {
        SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.ButtonClick);

        // Saved before the store page opens, so the flag is stored whatever happens once the app
        // leaves the foreground.
        PlayerPrefs.SetInt("RatePressed", 1);
        _rateButtonPressed = true;

        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
