using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace StickyFinger
{
    /// <summary>
    /// Unlike the other spawners there is no built-in delay. The box drops on the first frame after
    /// AllowToSpawn that has a free cell.
    /// </summary>
    public class BoxSpawner : MonoBehaviour
    {
        // drag prefab here
        public GameObject BoxPrefab;

        bool _spawnBoxIfFreeCellAvailable = false;

        Cell _cell;     // new cell, which will contain box


        // ContextMenu - for quick testing
        [ContextMenu("AllowToSpawn")]
        public void AllowToSpawn()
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
            // Cleared first, so one AllowToSpawn yields exactly one box.
            _spawnBoxIfFreeCellAvailable = false;

            GameObject newBox = Instantiate(BoxPrefab);

            // getting first free cell
            Transform rndFreeCell = SingletonBehaviour<Map>.Instance.GetRndFreeCellTransform();
            _cell = rndFreeCell.GetComponent<Cell>();

            // unity_box becomes a child of rndCell
            newBox.transform.SetParent(rndFreeCell);
            // Marks the cell as taken, so the other spawners skip it.
            rndFreeCell.GetComponent<Cell>().IsEmpty = false;

            // setting up position in local coordinates
            newBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 60f);

            // trasform box localscale = 1, since it isn't minion, but present
            newBox.transform.localScale = Vector3.one;

            // The box falls from y 60 to y 20 over 0.5 s.
            newBox.GetComponent<RectTransform>().DOAnchorPosY(20f, 0.5f);

            SingletonBehaviour<SoundManager>.Instance.PlaySound(Sounds.DropBox);

            SingletonBehaviour<AnalyticsManager>.Instance.SendEvent(AnalyticsEvent.Drop_Box);
        }
    }
}
