using UnityEngine;

/// <summary>
/// Shows a finger over the clicker once the player has not tapped it for IdleSeconds.
/// </summary>
public class FingerHelper : SingletonBehaviour<FingerHelper>
{
    public GameObject FingerGO;
    public float IdleSeconds = 5f;

    private float _idleTime;

    private void Update()
    {
        _idleTime += Time.deltaTime;

        // Only over a shown clicker with no panel on top.
        FingerGO.SetActive(_idleTime >= IdleSeconds && Clicker.Instance.ClickerGO.activeSelf
            && UIManager.Instance.AllPanelsClosed());
    }

    public void ResetFingerTimer()
    {
        _idleTime = 0f;
        FingerGO.SetActive(false);
    }
}
