/*
 * Plays one-shot sound effects by mapping each Sounds value to its assigned AudioClip and playing
 * it on the AudioSource of the same GameObject. Callers pass either the enum value or its name as
 * a string; the string is parsed case-insensitively and then goes through the same switch.
 */
using UnityEngine;

public class SoundManager : SingletonBehaviour<SoundManager> {

    /// <summary>
    /// Clips are assigned in the inspector, and each one backs the Sounds member of the same name
    /// in PlaySound.
    /// </summary>
    public AudioClip Clicker;
    public AudioClip MinionMerge;
    public AudioClip BoxOpen;
    public AudioClip NewMinionDiscovered;
    public AudioClip PutMinionIntoCell;
    public AudioClip OpenPanel;
    public AudioClip ClosePanel;
    public AudioClip ButtonClick;
    public AudioClip DoubleProductionWatched;
    public AudioClip DropBox;
    public AudioClip CoinProduce;
    public AudioClip ShowSpeech;
    public AudioClip OnMinionBuy;
    public AudioClip StartDragMinion;
    public AudioClip SuccesfulPurchase;
    public AudioClip OnLevelUp;
    public AudioClip GotGift;
    public AudioClip OpenGiftPanel;
    public AudioClip OpenRateMe;
    public AudioClip AchievementUnlocked;
    public AudioClip AchievementGetReward;
    public AudioClip OpenStarterPack;
    public AudioClip GotNewMinion;
    public AudioClip Swipe;
    public AudioClip NotEnough;

    /// <summary>
    /// Assigned in Start, so a PlaySound call made before this component's Start has run has no
    /// source to play on.
    /// </summary>
    AudioSource _audioSource;

	// Use this for initialization
	void Start ()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(Sounds s)
    {
        // PlayOneShot lets clips overlap on the single source instead of cutting each other off; a
        // Sounds value with no case here plays nothing.
        switch(s)
        {
            case Sounds.Clicker:
                _audioSource.PlayOneShot(Clicker);
                break;
            case Sounds.MinionMerge:
                _audioSource.PlayOneShot(MinionMerge);
                break;
            case Sounds.BoxOpen:
                _audioSource.PlayOneShot(BoxOpen);
                break;
            case Sounds.NewMinionDiscovered:
                _audioSource.PlayOneShot(NewMinionDiscovered);
                break;
            case Sounds.PutMinionIntoCell:
                _audioSource.PlayOneShot(PutMinionIntoCell);
                break;
            case Sounds.OpenPanel:
                _audioSource.PlayOneShot(OpenPanel);
                break;
            case Sounds.ClosePanel:
                _audioSource.PlayOneShot(ClosePanel);
                break;
            case Sounds.ButtonClick:
                _audioSource.PlayOneShot(ButtonClick);
                break;
            case Sounds.DoubleProductionWatched:
                _audioSource.PlayOneShot(DoubleProductionWatched);
                break;
            case Sounds.DropBox:
                _audioSource.PlayOneShot(DropBox);
                break;
            case Sounds.CoinProduce:
                _audioSource.PlayOneShot(CoinProduce);
                break;
            case Sounds.ShowSpeech:
                _audioSource.PlayOneShot(ShowSpeech);
                break;
            case Sounds.OnMinionBuy:
                _audioSource.PlayOneShot(OnMinionBuy);
                break;
            case Sounds.StartDragMinion:
                _audioSource.PlayOneShot(StartDragMinion);
                break;
            case Sounds.SuccesfulPurchase:
                _audioSource.PlayOneShot(SuccesfulPurchase);
                break;
            case Sounds.OnLevelUp:
                _audioSource.PlayOneShot(OnLevelUp);
                break;
            case Sounds.GotGift:
                _audioSource.PlayOneShot(GotGift);
                break;
            case Sounds.OpenGiftPanel:
                _audioSource.PlayOneShot(OpenGiftPanel);
                break;
            case Sounds.OpenRateMe:
                _audioSource.PlayOneShot(OpenRateMe);
                break;
            case Sounds.AchievementUnlocked:
                _audioSource.PlayOneShot(AchievementUnlocked);
                break;
            case Sounds.AchievementGetReward:
                _audioSource.PlayOneShot(AchievementGetReward);
                break;
            case Sounds.OpenStarterPack:
                _audioSource.PlayOneShot(OpenStarterPack);
                break;
            case Sounds.GotNewMinion:
                _audioSource.PlayOneShot(GotNewMinion);
                break;
            case Sounds.Swipe:
                _audioSource.PlayOneShot(Swipe);
                break;
            case Sounds.NotEnough:
                _audioSource.PlayOneShot(NotEnough);
                break;
        }
    }

    /// <summary>
    /// Enum.Parse with ignoreCase set to true accepts "buttonclick" for Sounds.ButtonClick; a name
    /// that is not a Sounds member throws ArgumentException.
    /// </summary>
    public void PlaySound(string sound)
    {
        PlaySound((Sounds)System.Enum.Parse(typeof(Sounds), sound, true) );
    }
}
