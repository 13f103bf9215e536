using DG.Tweening;
using UnityEngine;

/// <summary>
/// Makes a mystery box available every Interval seconds; the next merge drops it into a free cell.
/// </summary>
public class MysteryBox : SingletonBehaviour<MysteryBox>
{
    public GameObject MysteryBoxCratePrefab;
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
        if (_isAvailable && Map.Instance.IsFreeCellAvailable())
        {
            _isAvailable = false;

            GameObject box = Instantiate(MysteryBoxCratePrefab);
            Transform cellTransform = Map.Instance.GetRndFreeCellTransform();

            box.transform.SetParent(cellTransform);
            cellTransform.GetComponent<Cell>().IsEmpty = false;

            float scale = MapSettings.Instance.GetCrateScale(LevelSystem.Instance.CurrentLevel);
            box.transform.localScale = new Vector3(scale, scale, 1f);
            box.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 60f);
            box.GetComponent<RectTransform>().DOAnchorPosY(20f, 0.5f);

            SoundManager.Instance.PlaySound(Sounds.DropBox);
            AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Drop_Box);

            StartTimer();
        }
    }

    public void ActivateMysterySherlock()
    {
        // Restarts the wait with the shorter interval.
        StartTimer();
    }
}
