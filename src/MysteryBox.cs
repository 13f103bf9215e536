using StickyFinger;
using UnityEngine;

/// <summary>
/// Makes a mystery box available every Interval seconds; the next merge drops it into a free cell.
/// </summary>
public class MysteryBox : SingletonBehaviour<MysteryBox>
{
    // Drops the mystery box into a free cell.
    public BoxSpawner Spawner;
    public float Interval = 120f;
    // Used once Mystery Sherlock is bought.
    public float SherlockInterval = 60f;

    private bool _isAvailable;

    public void StartTimer()
    {
        CancelInvoke("MakeAvailable");
        Invoke("MakeAvailable", Purchaser.Instance.MysteryCherlockBought ? SherlockInterval : Interval);
    }

    private void MakeAvailable()
    {
        _isAvailable = true;
    }

    public void DropMysteryBoxIfAvailable()
    {
        if (_isAvailable)
        {
            _isAvailable = false;
            Spawner.AllowToSpawn();
            StartTimer();
        }
    }

    public void ActivateMysterySherlock()
    {
        // Restarts the wait with the shorter interval.
        StartTimer();
    }
}
