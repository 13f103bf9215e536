using UnityEngine;

/// <summary>
/// Doubles every minion's production for Duration seconds.
/// </summary>
public class DoubleCoinsProduction : SingletonBehaviour<DoubleCoinsProduction>
{
    public float Duration = 300f;

    private bool _isActivated;

    public bool IsActivated()
    {
        return _isActivated;
    }

    public void OnClick_Activate()
    {
        if (!_isActivated)
        {
            _isActivated = true;
            SoundManager.Instance.PlaySound(Sounds.DoubleProductionWatched);
            // Adding nothing just redraws the coins/sec display.
            GameManager.Instance.AddCoinsSec(0);
            Invoke("Deactivate", Duration);
        }
    }

    private void Deactivate()
    {
        _isActivated = false;
        GameManager.Instance.AddCoinsSec(0);
    }
}
