using UnityEngine;

/// <summary>
/// Plays the coin effect while the total counts up to a reward's new total.
/// </summary>
public class RewardEffect : MonoBehaviour
{
    public GameObject EffectGO;

    public void PlayRewardEffect(double newTotal)
    {
        EffectGO.SetActive(true);
        ParticleSystem particles = EffectGO.GetComponent<ParticleSystem>();
        if (particles != null)
        {
            particles.Play();
        }

        double oldTotal = GameManager.Instance.TotalCoins;
        GameManager.Instance.TotalCoins = newTotal;
        UIManager.Instance.DisplayTotalCoinsWithLerp(oldTotal, newTotal);

        // Hidden when the count ends.
        Invoke("HideEffect", GameAnims.LerpDuration);
    }

    private void HideEffect()
    {
        EffectGO.SetActive(false);
    }
}
