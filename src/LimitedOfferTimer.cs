/*
 * Runs a 24-hour countdown for a limited offer and keeps its end time in PlayerPrefs so it
 * survives restarts. Three seconds after Start, Init either restores a saved end time or opens a
 * fresh window through Activate. Update then writes the remaining time to both labels each frame
 * and opens a new window when the time runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LimitedOfferTimer : SingletonBehaviour<LimitedOfferTimer>
{
    public Text TimerText;
    public Text Timer2Text;

    public GameObject LimitedOfferButtonGO;

    private DateTime _timeToEnd;
    private bool _isActive;

    // Use this for initialization
    void Start ()
    {
        Invoke("Init", 3f);
    }

    public void Activate()
    {
        _timeToEnd = System.DateTime.Now.AddHours(24);

        SaveTimer(_timeToEnd);

        LimitedOfferButtonGO.SetActive(true);

        _isActive = true;
    }

    private void Init()
    {
        // Runs only once minion 4 or later is unlocked and the LimitedOffer flag is 0, which is
        // also what GetInt returns when the key was never set.
        if (MinionsManager.Instance.LastUnlockedMinion >= 4 && PlayerPrefs.GetInt("LimitedOffer") == 0)
        {
            string timeStr = PlayerPrefs.GetString("LimitedOfferEndTime");
            if (!string.IsNullOrEmpty(timeStr))
            {
                // The string is the decimal DateTime.ToBinary value written by SaveTimer, and
                // FromBinary restores it together with its local-time kind.
                long temp = Convert.ToInt64(timeStr);
                _timeToEnd = DateTime.FromBinary(temp);

                LimitedOfferButtonGO.SetActive(true);
                _isActive = true;
            }
            else
            {
                Activate();
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
		if (_isActive)
        {
            TimeSpan value = _timeToEnd - System.DateTime.Now;

            TimerText.text = Utilities.NiceReadableHoursMinutes(value);
            Timer2Text.text = Utilities.NiceReadableHoursMinutes(value);

            if (value.TotalSeconds < 0)
            {
                // Activate sets a new end 24 hours out and saves it, and the button is hidden
                // straight after. _isActive stays true, so the labels keep counting the new
                // window.
                Activate();
                LimitedOfferButtonGO.SetActive(false);
            }
        }
    }

    private void SaveTimer(DateTime dt)
    {
        long temp = dt.ToBinary();
        PlayerPrefs.SetString("LimitedOfferEndTime", temp.ToString());
    }

    public void OnClick_OpenLimitedOffer()
    {
        SoundManager.Instance.PlaySound(Sounds.OpenStarterPack);

        AdsManager.Instance.HideBanner();        
    }
}
