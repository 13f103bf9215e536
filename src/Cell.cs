/*
 * Handles a board slot that receives dragged minions. On a drop it moves the dragged minion into
 * an empty slot, merges two minions of equal index, or swaps two different ones. The slot's item
 * is whatever sits at child index 4. Each move reparents the minion, places it at anchored
 * position (0, 25) and calls the minion's SetCell, after which shadows on both cells are hidden.
 * Minion.itemBeingDragged is the shared state naming the object being dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class Cell : MonoBehaviour, IDropHandler
{
    public Text NumberText;
    public GameObject ShadowGO;
    public GameObject SelectedGO;
    public GameObject FusionGO;

    public int MinionIndex;
    public int CellIndex;

    public bool IsEmpty = true;

    public GameObject Item
    {
        get
        {
            // The item counts as present only when there are at least five children, and the fifth
            // one (index 4) is taken as the item.
            if (transform.childCount > 4)
            {
                return transform.GetChild(4).gameObject;
            }
            return null;
        }
        set
        {
            Item = value;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        SoundManager.Instance.PlaySound(Sounds.PutMinionIntoCell);

        //when dropping a new minion(not a merge)
        if (!Item)
        {
            //1) hide(display) number of prev and current cell
            //2) make minion child of current cell
            //3) set child posiiton to zero

            //2.a
            var prevCell = Minion.itemBeingDragged.transform.parent.GetComponent<Cell>();

            //1.a
            prevCell.IsEmpty = true;
            // The source cell is flagged empty and its number badge hidden because the minion is
            // leaving it.
            HideNumber(prevCell);

            //2.b, 3
            Minion.itemBeingDragged.transform.SetParent(transform);
            Minion.itemBeingDragged.transform.position = transform.position;
            // Setting position and then anchoredPosition places the minion 25 units above the
            // cell's anchor, the same offset used for every move in this class.
            Minion.itemBeingDragged.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);

            //1.b
            IsEmpty = false;
            Minion.itemBeingDragged.GetComponent<Minion>().SetCell(this);
            DisplayNumber(Minion.itemBeingDragged.GetComponent<Minion>().Index);
            HideShadow();
            prevCell.HideShadow();
        }
        //drop minion on the another minion
        else if (Minion.itemBeingDragged != null)
        {
            var minionBeingDragged = Minion.itemBeingDragged.GetComponent<Minion>();
            var currMinion = Item.GetComponent<Minion>();

            //added in case when an item(crate) is dropped
            if (currMinion != null)
            {
                //1) merge if indexes are the same
                //2) otherwise - swap minions

                //1)
                if (currMinion != minionBeingDragged && currMinion.Index == minionBeingDragged.Index)
                {
                    //minion of the last level can't be merged
                    if (minionBeingDragged.Index == 29)
                    {
                        // Index 29 is the top tier, so two max minions stay where they are and
                        // nothing further happens.
                        return;
                    }

                    // OnMinionMerged receives the target minion while it still exists, before it
                    // is destroyed below.
                    MinionsManager.Instance.OnMinionMerged(currMinion);

                    //2.a
                    var prevCell = Minion.itemBeingDragged.transform.parent.GetComponent<Cell>();

                    //1.a
                    prevCell.IsEmpty = true;
                    HideNumber(prevCell);

                    //destroy currItem, drop new one, level up minion
                    Destroy(transform.GetChild(4).gameObject);
                    // The old target at child index 4 is destroyed, the dragged minion is parented
                    // here in its place, and then LevelUp is called on it.
                    Minion.itemBeingDragged.transform.SetParent(transform);
                    Minion.itemBeingDragged.transform.position = transform.position;
                    Minion.itemBeingDragged.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
                    minionBeingDragged.LevelUp();

                    //set a cell to set minion data
                    minionBeingDragged.SetCell(this);

                    //same thing here
                    HideShadow();
                    prevCell.HideShadow();
                    StartCoroutine(PlayFusion());
                }
                //2)
                else
                {
                    var GO1Cell = this;
                    // GO2Cell is the dragged minion's own source cell, read through GetCell rather
                    // than from the transform parent.
                    var GO2Cell = minionBeingDragged.GetCell();

                    var GO1 = minionBeingDragged;
                    var GO2 = currMinion;

                    //just swap minions
                    GO1.transform.SetParent(GO1Cell.transform);
                    GO1.transform.position = GO1Cell.transform.position;
                    GO1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
                    GO1.SetCell(GO1Cell);

                    GO2.transform.SetParent(GO2Cell.transform);
                    GO2.transform.position = GO2Cell.transform.position;
                    GO2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
                    GO2.SetCell(GO2Cell);

                    // GO2 has moved into the source cell, so that cell's badge is set to GO2's
                    // index.
                    GO2Cell.DisplayNumber(GO2.Index);

                    GO1Cell.HideShadow();
                    GO2Cell.HideShadow();
                }
            }
        }
    }

    //just for tutorial
    //logic combined from two methods above
    public void OnDropFromTutorial()
    {
        // The tutorial merge always uses the minions in Map cells 1 and 2. Cell 1's minion is
        // moved onto this cell and leveled up, and cell 2's minion is the one reported to
        // OnMinionMerged.
        var GO1 = Map.Instance.Cells[1].GetComponentInChildren<Minion>();
        var GO2 = Map.Instance.Cells[2].GetComponentInChildren<Minion>();

        MinionsManager.Instance.OnMinionMerged(GO2);

        var GO1Cell = Map.Instance.Cells[1];

        GO1Cell.IsEmpty = true;
        HideNumber(GO1Cell);


        Destroy(transform.GetChild(4).gameObject);
        GO1.transform.SetParent(transform);
        GO1.transform.position = transform.position;
        GO1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
        GO1.LevelUp();

        GO1.SetCell(this);

        HideShadow();
        GO1Cell.HideShadow();
        StartCoroutine(PlayFusion());
    }

    IEnumerator PlayFusion()
    {
        FusionGO.SetActive(true);
        FusionGO.GetComponent<Animator>().SetTrigger("Start");
        // The fusion effect is shown for 0.4 s and then hidden again.
        yield return new WaitForSeconds(0.4f);
        FusionGO.SetActive(false);
    }

    public void HideNumber(Cell cell)
    {
        cell.NumberText.transform.parent.gameObject.SetActive(false);
    }

    public void DisplayNumber(int number)
    {
        NumberText.transform.parent.gameObject.SetActive(true);
        // Indexes are zero-based but shown one-based, so index 4 shows "5" and index 29 shows
        // "max"; the shown index is also stored in MinionIndex.
        NumberText.text = number == 29 ? "max" : (number + 1).ToString();

        MinionIndex = number;
    }

    public void DisplayShadow()
    {
        ShadowGO.SetActive(true);
    }

    public void HideShadow()
    {
        ShadowGO.SetActive(false);
    }

    public void DisplaySelected()
    {
        // The minion for the rotate animation is expected at child index 4.
        SelectedGO.SetActive(true);
        //play rotate animation for selected minion
        transform.GetChild(4).GetComponent<Minion>().PlayRotateAnimation();
    }

    public void HideSelected()
    {
        SelectedGO.SetActive(false);
        // Where the minion is looked for depends on the child count: index 5 with seven children,
        // index 4 with five or six, and any other count stops nothing.
        if(transform.childCount == 7)
        {
            if(transform.GetChild(5).GetComponent<Minion>() != null)
                transform.GetChild(5).GetComponent<Minion>().StopRotateAnimation();
        }
        else if(transform.childCount == 6)
        {
            if(transform.GetChild(4).GetComponent<Minion>() != null)
                transform.GetChild(4).GetComponent<Minion>().StopRotateAnimation();
        }
        else if(transform.childCount == 5)
        {
            if(transform.GetChild(4).GetComponent<Minion>() != null)
                transform.GetChild(4).GetComponent<Minion>().StopRotateAnimation();
        }
    }

    public void SetSiblIndex()
    {
        // Restores this cell's position among its siblings to CellIndex.
        transform.SetSiblingIndex(CellIndex);
    }

    [ContextMenu("Text_DebugCellIndex")]
    public void DebugCellIndex()
    {
        // Logs every sibling index whose object name matches this cell's name, so duplicate names
        // log more than once.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if(transform.parent.GetChild(i).name == gameObject.name)
            {
                Debug.Log("index " + i);
            }
        }
    }
}
