/*
 * Keeps the list of grid cells, lays the grid out for the current level at Start, and adds one
 * cell on each level-up above zero. Minions call into it while dragging: HighlightSelectedCells
 * marks other cells holding a minion of the same index, and after the drop HideAllHighlightedCells
 * and SetSiblIndexToAllCells reset every cell. The free-cell queries scan Cells in order, reading
 * each cell's IsEmpty flag.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Map : SingletonBehaviour<Map>
{
	public GridLayoutGroup grid;
	/// <summary>
	/// MinionsManager.LoadMinionsOnStart looks cells up by their position in this list.
	/// </summary>
	public List<Cell> Cells;
	public List<Vector2> CellSize;
	public List<Vector2> Spacing;
	public List<int> PaddingLeft;
	public List<int> PaddingTop;
	public GameObject CellPrefab;

	void Start()
	{
		// Relies on MapSettings having picked its device profile in Awake, which runs before any
		// Start.
		MapSettings.Instance.ApplyMapSettings(grid, LevelSystem.Instance.CurrentLevel);
	}

	public Transform GetRndFreeCellTransform()
	{
		//collect all free cells
		List<Transform> freeCells = new List<Transform>();
		for (int i=0; i<Cells.Count; i++)
		{
			if (Cells[i].IsEmpty)
			{
				freeCells.Add(Cells[i].transform);
			}
		}
		//get random cell
		if (freeCells.Count>0)
		{
			freeCells.Shuffle();
			return freeCells[0];
		}
		// Null when every cell is occupied or Cells is empty.
		return null;
	}

	public bool IsFreeCellAvailable()
	{
		for (int i=0; i<Cells.Count; i++)
		{
			if (Cells[i].IsEmpty)
			{
				return true;
			}
		}
		return false;
	}

	public void OnLevelUp(int level)
	{
		if (level>0)
		{
			GameObject cellGO = Instantiate(CellPrefab);
			cellGO.transform.SetParent(grid.transform);
			// Reset because SetParent keeps world scale by default, which under a scaled canvas
			// would not be one.
			cellGO.transform.localScale = Vector3.one;
			Cells.Add(cellGO.GetComponent<Cell>());
			MapSettings.Instance.ApplyMapSettings(grid, level);

			// Level-ups in the first five seconds after the scene loads play no sound.
			if (Time.timeSinceLevelLoad>5f)
			{
				SoundManager.Instance.PlaySound(Sounds.OnLevelUp);
			}

			cellGO.gameObject.name = "Cell_"+grid.transform.childCount.ToString();
			// The new cell is the last child, so with 9 children it is named Cell_9 and gets
			// CellIndex 8.
			cellGO.GetComponent<Cell>().CellIndex = grid.transform.childCount-1;
		}
	}

	void DecreaseMinionsAndCratesSizes()
	{
		print("Decrease minions and crates sizes");
		for (int i=0; i<Cells.Count; i++)
		{
			// Only the first child is checked, first as a crate and otherwise as a minion, and
			// both scales come from the current level.
			if (Cells[i].transform.childCount>0)
			{
				Crate crate = Cells[i].transform.GetChild(0).GetComponent<Crate>();
				if (crate!=null)
				{
					crate.transform.localScale = new Vector3(MapSettings.Instance.GetCrateScale(LevelSystem.Instance.CurrentLevel), MapSettings.Instance.GetCrateScale(LevelSystem.Instance.CurrentLevel), 1f);
				}
				else
				{
					Minion minion = Cells[i].transform.GetChild(0).GetComponent<Minion>();
					if (minion!=null)
					{
						minion.transform.localScale = new Vector3(MapSettings.Instance.GetMinionScale(LevelSystem.Instance.CurrentLevel), MapSettings.Instance.GetMinionScale(LevelSystem.Instance.CurrentLevel), 1f);
					}
				}
			}
		}
	}

	public void HighlightSelectedCells(Cell minionCell, int index)
	{
		for (int i=0; i<Cells.Count; i++)
		{
			// Skips empty cells, the dragged minion's own cell and cells whose item is not a
			// Minion.
			if (!Cells[i].IsEmpty && Cells[i].MinionIndex == index)
			{
				if (Cells[i]!=minionCell)
				{
					if (Cells[i].Item.GetComponent<Minion>()!=null)
					{
						Cells[i].DisplaySelected();
					}
				}
			}
		}
	}

	public void HideAllHighlightedCells()
	{
		for (int i=0; i<Cells.Count; i++)
		{
			Cells[i].HideSelected();
		}
	}

	public void SetSiblIndexToAllCells()
	{
		for (int i=0; i<Cells.Count; i++)
		{
			Cells[i].SetSiblIndex();
		}
	}
}
