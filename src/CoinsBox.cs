using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drops a box of coins into a free cell Delay seconds after the last one was taken.
/// </summary>
public class CoinsBox : SingletonBehaviour<CoinsBox>
{
    public GameObject CoinsBoxPrefab;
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
        // Board full: wait another round.
        if (!Map.Instance.IsFreeCellAvailable())
        {
            StartTimerWithDelay();
            return;
        }

        GameObject box = Instantiate(CoinsBoxPrefab);
        Transform cellTransform = Map.Instance.GetRndFreeCellTransform();

        box.transform.SetParent(cellTransform);
        cellTransform.GetComponent<Cell>().IsEmpty = false;

        box.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 60f);
        box.transform.localScale = Vector3.one;
        box.GetComponent<RectTransform>().DOAnchorPosY(20f, 0.5f);

        SoundManager.Instance.PlaySound(Sounds.DropBox);
        AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Drop_Box);

        // The box's RemoveBoxAndMakeCellEmptyOnClick frees the cell on the same tap.
        box.GetComponent<Button>().onClick.AddListener(OnClick_CoinsBox);
    }

    public void OnClick_CoinsBox()
    {
        GameManager.Instance.AddCoins(GameManager.Instance.CoinsSec * CoinsSecMultiplier);
        SoundManager.Instance.PlaySound(Sounds.GotGift);
        StartTimerWithDelay();
    }
}
