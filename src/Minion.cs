/*
 * Drives one minion on the board: a drag lifts its cell above the others and highlights same-index
 * minions, and ending the drag either leaves it where a drop handler reparented it or snaps it
 * back. While enabled it pays out coins every two seconds, multiplied by active boosts and
 * purchases, and bounces after each payout unless it is being dragged. SetCell must be called
 * before dragging or producing, since both read the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Minion : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Set to this object during a player drag and cleared at its end; the tutorial drag does not
	/// set it.
	/// </summary>
	public static GameObject itemBeingDragged;
	public int Index;
	public bool CanDrag = true;
	
	Vector3 _startPosition;
	Transform _startParent;
	Cell _cell;
	bool _isDragging;
	Animator _animator;
	bool _isRotateAnimationPlaying;
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (CanDrag)
		{
			itemBeingDragged = gameObject;
			_startPosition = transform.position;
			_startParent = transform.parent;
			// Lets pointer events reach whatever lies under the minion, so drop targets can
			// receive the drop.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
			// With the grid layout off, cells are not repositioned while the sibling order
			// changes.
			transform.parent.transform.parent.GetComponent<GridLayoutGroup>().enabled = false;
			int ind = transform.parent.GetSiblingIndex();
			// A later sibling position makes this cell draw over its neighbours.
			transform.parent.SetSiblingIndex(ind+20);
			_cell.HideNumber(_cell);
			_cell.DisplayShadow();
			Map.Instance.HighlightSelectedCells(_cell, Index);
			SoundManager.Instance.PlaySound(Sounds.StartDragMinion);
			_animator.SetTrigger("BigScale");
			_isDragging = true;
		}
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		if (CanDrag)
		{
			transform.position = Input.mousePosition;
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (CanDrag)
		{
			itemBeingDragged = null;
			GetComponent<CanvasGroup>().blocksRaycasts = true;
			// An unchanged parent means no drop handler took the minion, so it returns to where
			// the drag began.
			if (transform.parent == _startParent)
			{
				transform.position = _startPosition;
			}
			// Puts the cell back at its grid position given by CellIndex.
			transform.parent.SetSiblingIndex(_cell.CellIndex);
			_cell.DisplayNumber(Index);
			_cell.HideShadow();
			Map.Instance.HideAllHighlightedCells();
			Map.Instance.SetSiblIndexToAllCells();
		}

		// Runs even when dragging is disabled, so the scale trigger returns to normal on every
		// drag end.
		_isDragging = false;
		_animator.SetTrigger("NormalScale");
	}

	public void StartDragFromTutorial()
	{
		_startPosition = transform.position;
		_startParent = transform.parent;
		GetComponent<CanvasGroup>().blocksRaycasts = false;
		transform.parent.transform.parent.GetComponent<GridLayoutGroup>().enabled = false;
		int ind = transform.parent.GetSiblingIndex();
		transform.parent.SetSiblingIndex(ind+20);
		_cell.HideNumber(_cell);
		_cell.DisplayShadow();
		Map.Instance.HighlightSelectedCells(_cell, Index);
		SoundManager.Instance.PlaySound(Sounds.StartDragMinion);
		_animator.SetTrigger("BigScale");
		_isDragging = true;
	}

	public void EndDragFromTutorial()
	{
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		if (transform.parent == _startParent)
		{
			transform.position = _startPosition;
		}
		transform.parent.SetSiblingIndex(_cell.CellIndex);
		_cell.DisplayNumber(Index);
		_cell.HideShadow();
		Map.Instance.HideAllHighlightedCells();
		_animator.SetTrigger("NormalScale");

		_isDragging = false;
	}

	public void LevelUp()
	{
		Index ++;
		GetComponent<Image>().sprite = MinionsManager.Instance.Sprites[Index];
		GetComponent<Image>().enabled = false;
		// The image stays hidden for 0.3 seconds before the new sprite appears.
		Invoke("DisplayMinionImgWithDelay", 0.3f);
	}

	void DisplayMinionImgWithDelay()
	{
		GetComponent<Image>().enabled = true;
	}

	void OnEnable()
	{
		_animator = GetComponent<Animator>();
		StartProduceCoins();
	}

	public void StartProduceCoins()
	{

		// First payout two seconds after the call, then every two seconds.
		InvokeRepeating("ProduceCoins", 2f, 2f);
	}

	void ProduceCoins()
	{
		GameObject go = Instantiate(MinionsManager.Instance.coinsProducePrefab);
		go.transform.SetParent(transform);
		go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		go.GetComponent<RectTransform>().anchoredPosition = new Vector3(119.9f, 137.3f);
		// Example: a base of 10 doubles to 20 while DoubleCoinsProduction is active, and a master
		// bundle then makes it 80.
		double coins = SingletonBehaviour<DoubleCoinsProduction>.Instance.IsActivated() ? MinionsManager.Instance.CoinsProduce[Index] * 2d : MinionsManager.Instance.CoinsProduce[Index];
		bool coinMultiplicatorBought = Purchaser.Instance.CoinMultiplicatorBought || Purchaser.Instance.StarterBundleBought;
		bool gamerBundle = Purchaser.Instance.GamerBundleBought;
		bool masterBundle = Purchaser.Instance.MasterBundleBought;
		// Only the highest bundle applies: master 4x, gamer 3x, otherwise 2x for the coin
		// multiplier or starter bundle.
		if (masterBundle)
		{
			coins *= 4;
		}
		else if (gamerBundle)
		{
			coins *= 3;
		}
		else if (coinMultiplicatorBought)
		{
			coins *= 2;
		}
		go.GetComponent<CoinsProduce>().DisplayProduceCoins(Utilities.NiceFormatCPS(coins, 2));
		GameManager.Instance.AddCoins(coins);
		// Moving the popup to the cell keeps its world position, so it no longer follows the
		// minion.
		go.transform.SetParent(_cell.transform);


		Bounce();
	}

	void Bounce()
	{
		if (!_isDragging)
		{
			switch (RescinsManager.Instance.MinionAnimationType)
			{
				case MinionAnimationType.Bounce:
				PlayBounceAnimation();
				break;
				case MinionAnimationType.Rotate:
				PlayRotateBounceAnimation();
				break;
			}
		}
	}

	public void SetCell(Cell cell)
	{
		_cell = cell;
	}

	public Cell GetCell()
	{
		return _cell;
	}

	public void PlayRotateAnimation()
	{
		_isRotateAnimationPlaying = true;
		_animator.SetTrigger("Start");
	}

	public void StopRotateAnimation()
	{
		_animator.SetTrigger("Stop");
		_isRotateAnimationPlaying = false;
	}

	public void PlayBounceAnimation()
	{
		if(!_isRotateAnimationPlaying)
		{
			_animator.SetTrigger("Bounce");
		}
	}

	void PlayRotateBounceAnimation()
	{
		if(!_isRotateAnimationPlaying)
		{
			_animator.SetTrigger("BounceRotate");
		}
	}
}
