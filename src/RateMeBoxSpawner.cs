/*
 * Drops one rate-me box onto a free map cell. AllowToSpawnWithDelay arms a flag after 30 seconds,
 * Update waits frame by frame for a free cell, and Spawn places the box, animates its fall and
 * wires its click to RateMe.DisplayPanel. No box appears once the player has rated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RateMeBoxSpawner : MonoBehaviour
{
    // drag prefab here
    [SerializeField] private GameObject rateMeBoxPrefab;

    private bool _spawnBoxIfFreeCellAvailable = false;

    private Cell _cell;

    // boxes drop in first 30 - 40 seconds of game
    public void AllowToSpawnWithDelay()
    {
        Invoke("AllowToSpawn", 30f);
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
        // The arming flag is cleared only in this branch. Once the player has rated, Update keeps
        // calling Spawn while a free cell exists, and no box is placed.
        if (!SingletonBehaviour<RateMe>.Instance.IsRateButtonPressedBefore())
        {
            _spawnBoxIfFreeCellAvailable = false;

            GameObject newRateBox = Instantiate(rateMeBoxPrefab);

            // getting first free cell
            Transform rndFreeCell = SingletonBehaviour<Map>.Instance.GetRndFreeCellTransform();
            _cell = rndFreeCell.GetComponent<Cell>();

            // unity_box prefab becomes a child of rndCell
            newRateBox.transform.SetParent(rndFreeCell);
            // SetParent keeps the world transform by default, so the local scale is reset to 1
            // after parenting.
            newRateBox.transform.localScale = Vector3.one;
            rndFreeCell.GetComponent<Cell>().IsEmpty = false;

            // setting up position in local coordinates
            newRateBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 60f);

            // Starts 60 units above the cell anchor and slides down to 20 over half a second.
            newRateBox.GetComponent<RectTransform>().DOAnchorPosY(20f, 0.5f);         

            SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.DropBox);

            SingletonBehaviour<AnalyticsManager>.Instance.SendEvent(AnalyticsEvent.Drop_Box);

            // RateMe must be on this same GameObject.
            newRateBox.GetComponent<Button>().onClick.AddListener(GetComponent<RateMe>().DisplayPanel);
            newRateBox.GetComponent<Animator>().SetTrigger("Bounce");
        }
    }
}
