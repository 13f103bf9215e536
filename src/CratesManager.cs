/*
 * Places crates on free board cells. SpawnCrate picks a cell (fixed cells 1 and 2 during two
 * tutorial steps, otherwise a random free one), marks it occupied, scales the crate for the
 * current level and drops it into place with a tween. On launches after the first,
 * FillEmptyCellsOnStart fills each empty cell with a crate once the tutorial is finished. Every
 * crate carries the minion index it will unpack into.
 */
using UnityEngine;
using DG.Tweening;

public class CratesManager : SingletonBehaviour<CratesManager>
{
    public GameObject CratePrefab;
    public GameObject FusionPrefab;
    public GameObject ShadowPrefab;
    public Sprite BoxFromShopSpr;

    private void Start()
    {
        // FirstStart is read before it is written, so the fill runs only when an earlier launch
        // already stored 1, and the very first launch skips it.
        if(PlayerPrefs.GetInt("FirstStart") == 1)
        {
            Invoke("FillEmptyCellsOnStart", 1f);
        }
        PlayerPrefs.SetInt("FirstStart", 1);
    }

    [ContextMenu("SpawnCrate")]
    public void SpawnCrate(int minionIndex, bool boughtFromShop = false)
    {
        // With no free cell the call does nothing: no crate, no sound and no analytics event.
        if (Map.Instance.IsFreeCellAvailable())
        {
            var crate = Instantiate(CratePrefab);

            if (boughtFromShop)
            {
                crate.GetComponent<UnityEngine.UI.Image>().sprite = BoxFromShopSpr;
            }

            Transform t = null;
            //for the 1st time display at first cell
            if (TutorialManager.Instance.currentStep == TutorialStep.TapToOpenCrates)
            {
                t = Map.Instance.Cells[1].transform;
            }
            //2nd
            else if (TutorialManager.Instance.currentStep == TutorialStep.LetsDoItAgain)
            {
                t = Map.Instance.Cells[2].transform;
            }
            else
            {
                t = Map.Instance.GetRndFreeCellTransform();
            }

            if (RescinsManager.Instance.DisplayShadowOnCells)
            {
                var shadow = Instantiate(ShadowPrefab);
                shadow.transform.SetParent(t);
                shadow.transform.localScale = Vector3.one;
                shadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(1.6f, -16.5f);
                // The optional shadow is destroyed after 0.5 s, the same length as the drop tween.
                Destroy(shadow, 0.5f);
            }

            crate.transform.SetParent(t);
            // The cell is flagged occupied at once, before the drop tween finishes.
            t.GetComponent<Cell>().IsEmpty = false;
            // The crate starts 60 units up, and the tween below brings it to 20 over 0.5 s, the
            // resting height that FillEmptyCellsOnStart uses directly.
            crate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 60);
            crate.transform.localScale = new Vector3(MapSettings.Instance.GetCrateScale
                (LevelSystem.Instance.CurrentLevel), MapSettings.Instance.GetCrateScale
                (LevelSystem.Instance.CurrentLevel), 1);

            if (RescinsManager.Instance.RescinType == RescinType.Princess)
            {
                // The Princess skin overrides the level-based scale with a fixed 0.35.
                crate.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            }

            crate.GetComponent<Crate>().MinionIndex = minionIndex;

            if (boughtFromShop)
            {
                crate.GetComponent<Crate>().fromShop = true;
            }

            WatchToGetMinionFromShop.Instance.CheckIfFreeCellAvailable();

            crate.GetComponent<RectTransform>().DOAnchorPosY(20, 0.5f);

            SoundManager.Instance.PlaySound(Sounds.DropBox);

            AnalyticsManager.Instance.SendEvent(AnalyticsEvent.Drop_Box);
        }
    }

    private void FillEmptyCellsOnStart()
    {
        // Runs only once the tutorial is finished; during the tutorial the board is left alone.
        if (TutorialManager.Instance.currentStep == TutorialStep.Finished)
        {
            for (int i = 0; i < Map.Instance.Cells.Count; i++)
            {
                if (Map.Instance.Cells[i].IsEmpty)
                {
                    Transform t = Map.Instance.Cells[i].transform;

                    var crate = Instantiate(CratePrefab);

                    crate.transform.SetParent(t);
                    t.GetComponent<Cell>().IsEmpty = false;
                    crate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
                    crate.transform.localScale = new Vector3(MapSettings.Instance.GetCrateScale
                         (LevelSystem.Instance.CurrentLevel), MapSettings.Instance.GetCrateScale
                         (LevelSystem.Instance.CurrentLevel), 1);

                    if (RescinsManager.Instance.RescinType == RescinType.Princess)
                    {
                        crate.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                    }

                    // Starting crates hold index 0, or index 2 when either the BetterCrates or
                    // LimitedOffer flag is 1.
                    int minionIndex = 0;
                    //better crates
                    if (PlayerPrefs.GetInt("BetterCrates") == 1)
                    {
                        minionIndex = 2;
                    }
                    //limited offer bought
                    if (PlayerPrefs.GetInt("LimitedOffer") == 1)
                    {
                        minionIndex = 2;
                    }

                    crate.GetComponent<Crate>().MinionIndex = minionIndex;

                    WatchToGetMinionFromShop.Instance.CheckIfFreeCellAvailable();
                }
            }
        }
    }

    private void Update()
    {
        // Pressing B spawns an index 0 crate at any time.
        if (Input.GetKeyDown(KeyCode.B))
        {
            SpawnCrate(0);
        }
    }
}
