/*
 * Keeps the music, sound and notification switches, restoring them from PlayerPrefs on Start and
 * writing each one back on every toggle. The stored values are inverted: 0 means on and 1 means
 * off, so a fresh install with no keys starts with everything on. Each toggle updates its icon
 * and, for audio, the matching AudioSource volume, then plays a click through SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : SingletonBehaviour<Settings> {

    public Image MusicImage;
    public Image SoundImage;
    public Sprite MusinOnSpr;
    public Sprite MusicOffSpr;
    public Sprite SoundOnSpr;
    public Sprite SoundOffSpr;
    public GameObject NotificationCheckGO;
    public AudioSource SoundAudioSource;
    public AudioSource MusicAudioSource;

    bool _musicOn;
    bool _soundOn;
    bool _notificationsOn;

	// Use this for initialization
	void Start ()
    {
        _musicOn = (PlayerPrefs.GetInt("MusicOn") == 0 ? true : false);
        _soundOn = (PlayerPrefs.GetInt("SoundOn") == 0 ? true : false);
        _notificationsOn = (PlayerPrefs.GetInt("NotificationsOn") == 0 ? true : false);

        MusicImage.sprite = (_musicOn) ? MusinOnSpr : MusicOffSpr;
        SoundImage.sprite = (_soundOn) ? SoundOnSpr : SoundOffSpr;
        NotificationCheckGO.SetActive(_notificationsOn);

        // Start only silences the sources that are off and leaves the inspector volume alone
        // otherwise, while turning a source back on sets music to 0.6 and sound to 1.
        if (!_musicOn)
            MusicAudioSource.volume = 0;
        if (!_soundOn)
            SoundAudioSource.volume = 0;
    }

    public void OnClick_Music()
    {
        _musicOn = !_musicOn;
        if (_musicOn == true)
            PlayerPrefs.SetInt("MusicOn", 0);
        else
            PlayerPrefs.SetInt("MusicOn", 1);
        MusicImage.sprite = (_musicOn) ? MusinOnSpr : MusicOffSpr;
        MusicAudioSource.volume = (_musicOn == true) ? 0.6f : 0f;


        SoundManager.Instance.PlaySound(Sounds.ButtonClick);
    }

    public void OnClick_Sound()
    {
        _soundOn = !_soundOn;
        if (_soundOn == true)
            PlayerPrefs.SetInt("SoundOn", 0);
        else
            PlayerPrefs.SetInt("SoundOn", 1);
        SoundImage.sprite = (_soundOn) ? SoundOnSpr : SoundOffSpr;
        SoundAudioSource.volume = (_soundOn == true) ? 1f : 0f;

        SoundManager.Instance.PlaySound(Sounds.ButtonClick);
    }

    public void OnClick_Notification()
    {
        _notificationsOn = !_notificationsOn;
        NotificationCheckGO.SetActive(_notificationsOn);
        if (_notificationsOn == true)
            PlayerPrefs.SetInt("NotificationsOn", 0);
        else
            PlayerPrefs.SetInt("NotificationsOn", 1);

        SoundManager.Instance.PlaySound(Sounds.ButtonClick);
    }

    public bool IsNotificationsEnable()
    {
        return _notificationsOn;
    }

    /// <summary>
    /// Returns the same field as IsNotificationsEnable.
    /// </summary>
    public bool IsNotificationEnable()
    {
        return _notificationsOn;
    }
}
