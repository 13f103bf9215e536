/*
 * Drops a share box onto a free map cell eight seconds after AllowToSpawnWithDelay. It works like
 * the rate-me spawner, but checks no earlier share and scales the box to 0.35. Clicking the box
 * runs the native screenshot share and opens the share panel a second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SharingBoxSpawner : MonoBehaviour
{
    // drag prefab here
    [SerializeField] private GameObject sharingBoxPrefab;

    private bool _spawnBoxIfFreeCellAvailable = false;

    private Cell _cell;

    // boxes drop in first 8 - 9 seconds of game
    public void AllowToSpawnWithDelay()
    {
        Invoke("AllowToSpawn", 8f);
    }

    // ContextMenu - for quick testing
    [ContextMenu("AllowToSpawn")]
    private void AllowToSpawn()
    {
        _spawnBoxIfFreeCellAvailable = true;
    }

    void Update()
    {
        if (_spawnBoxIfFreeCellAvailable && SingletonBehaviour<Map>.Instance.IsFreeCellAvailable())
        {
            Spawn();
        }
    }

    private void Spawn()
    {
        // Cleared first, so each arming drops exactly one box.
        _spawnBoxIfFreeCellAvailable = false;

        GameObject newShareBox = Instantiate(sharingBoxPrefab);

        // getting first free cell
        Transform rndFreeCell = SingletonBehaviour<Map>.Instance.GetRndFreeCellTransform();
        _cell = rndFreeCell.GetComponent<Cell>();

        // unity_box prefab becomes a child of rndCell
        newShareBox.transform.SetParent(rndFreeCell);
        rndFreeCell.GetComponent<Cell>().IsEmpty = false;

        // setting up position in local coordinates
        newShareBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 60f);

        // scale shareBox down to match sharePrice
        newShareBox.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);

        newShareBox.GetComponent<RectTransform>().DOAnchorPosY(20f, 0.5f);

        SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.DropBox);

        SingletonBehaviour<AnalyticsManager>.Instance.SendEvent(AnalyticsEvent.Drop_Box);

        // Listeners run in the order they were added: ShareScreenshotWithText first, then the
        // delayed panel opening.
        newShareBox.GetComponent<Button>().onClick.AddListener(GetComponent<NativeShare>().ShareScreenshotWithText);
        newShareBox.GetComponent<Button>().onClick.AddListener(GetComponent<Share>().OpenSharePanelWithDelay);

        // A second event is sent, so each share box drop reports both Drop_Box and ShareBoxDrop.
        SingletonBehaviour<AnalyticsManager>.Instance.SendEvent(AnalyticsEvent.ShareBoxDrop);
    }
}
