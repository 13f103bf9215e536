using UnityEngine;

/// <summary>
/// Lends the golden finger (hold the clicker to tap fast) for Duration seconds, from the sticky
/// box or as the survey reward.
/// </summary>
public class GoldenFinger : SingletonBehaviour<GoldenFinger>
{
    // Set by PollfishManager when the survey pays this reward.
    public bool ActivateFromPollfish;
    public float Duration = 60f;

    private bool _isForFreeActivated;

    public void GiveGoldenFingerForFree()
    {
        OnClick_TryForFree();
    }

    public void OnClick_TryForFree()
    {
        Clicker.Instance.GoldenFingerActivated = true;
        // Lets PollfishManager offer the survey from now on.
        PlayerPrefs.SetInt("StickyFingerDiscovered", 1);
        _isForFreeActivated = true;

        // A second free finger restarts the time.
        CancelInvoke("EndFreeGoldenFinger");
        Invoke("EndFreeGoldenFinger", Duration);
    }

    private void EndFreeGoldenFinger()
    {
        _isForFreeActivated = false;
        Clicker.Instance.ForseStopGoldenFinger();

        // A bought finger stays on.
        if (!Purchaser.Instance.GoldenFingerBought && !Purchaser.Instance.LimitedOfferBought)
        {
            Clicker.Instance.GoldenFingerActivated = false;
        }

        if (ActivateFromPollfish)
        {
            ActivateFromPollfish = false;
            PollfishManager.Instance.DisplayButtonWithDelay();
        }
    }

    public bool IsForFreeActivated()
    {
        return _isForFreeActivated;
    }
}
