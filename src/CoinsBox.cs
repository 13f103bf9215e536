using StickyFinger;
using UnityEngine;

/// <summary>
/// Drops a box of coins into a free cell Delay seconds after the last one was taken.
/// </summary>
public class CoinsBox : SingletonBehaviour<CoinsBox>
{
    // Drops the coins box as soon as a cell is free.
    public BoxSpawner Spawner;
    public float Delay = 90f;
    public double CoinsSecMultiplier = 30d;

    public void StartTimerWithDelay()
    {
        // Tutorial and save loading may both start it; only one box is timed.
        CancelInvoke("Drop");
        Invoke("Drop", Delay);
    }

    private void Drop()
    {
        Spawner.AllowToSpawn();
    }

    // The box's RemoveBoxAndMakeCellEmptyOnClick frees the cell on the same tap.
    public void OnClick_CoinsBox()
    {
        GameManager.Instance.AddCoins(GameManager.Instance.CoinsSec * CoinsSecMultiplier);
        SoundManager.Instance.PlaySound(Sounds.GotGift);
        StartTimerWithDelay();
    }
}
