/*
 * Creates minions, tracks their combined coins per second and progress points, and runs the panel
 * that announces a newly discovered minion. SpawnMinion places a minion in a cell after an
 * optional delay, either from an opened crate or from saved data through LoadMinionsOnStart.
 * OnMinionMerged swaps two minions' output for one of the next index and, when that index is new,
 * opens the discovery panel; OnClick_NewMinionDiscovered closes it and unlocks features tied to
 * the new index. CoinsProduce, Sprites and Names are indexed by minion index.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using StickyFinger;

public class MinionsManager : SingletonBehaviour<MinionsManager>
{
	public GameObject MinionPrefab;

	public List<Minion> Minions;
	public List<Sprite> Sprites;
	/// <summary>
	/// Index of the newest discovered minion; within this class it is set only in
	/// NewMinionDiscovered.
	/// </summary>
	public int LastUnlockedMinion;

	public List<string> Names;

	public List<double> CoinsProduce;
	public GameObject coinsProducePrefab;

	public GameObject FusionEffect;

	[Header("New minion discovered")]
	public GameObject NewMinionDiscGO;
	public Animator TitleAnim;
	public Animator RaysAnim;
	public Animator MinionAnim;
	public Animator NameAnim;
	public Animator TapToContinueAnim;

	bool _newMinionDiscoveredActivated;

	[Space]
	public BoxSpawner StickyBoxSpawner;
	[SerializeField]
	SharingBoxSpawner sharingBoxSpawner;
	[SerializeField]
	Backend backend;
	[SerializeField]
	RateMeBoxSpawner rateMeBoxSpawner;

	bool _canTapToContinue;
	public bool DecreaseProduceX2 = true;

	void Start()
	{
		// Halves every base output once, for example 100 to 50.
		if (DecreaseProduceX2)
		{
			for (int i=0; i<CoinsProduce.Count; i++)
			{
				CoinsProduce[i] /= 2d;
			}
		}
	}

	public void SpawnMinionExecute(Cell crateCell, Transform cellTransform = null, int index = 0, float delay = 0f, bool onStart=false)
	{
		StartCoroutine(SpawnMinion(crateCell, cellTransform, index, delay, onStart));
	}
	
	/// <summary>
	/// The new minion starts with the prefab's Index unless an index is passed; coins/sec and
	/// progress are credited for the minion's own index.
	/// </summary>
	IEnumerator SpawnMinion(Cell crateCell, Transform cellTransform, int index, float delay, bool onStart=false)
	{
		yield return new WaitForSeconds(delay);
		
		GameObject minionGO = Instantiate(MinionPrefab);
		Minion m = minionGO.GetComponent<Minion>();
		Minions.Add(m);
		
		// An index of 0 keeps the prefab's Index and sprite.
		if (index>0)
		{
			m.Index = index;
			m.GetComponent<Image>().sprite = Sprites[index];
		}

		//tutorial handling
		if (TutorialManager.Instance.currentStep == TutorialStep.TapToOpenCrates)
		{
			TutorialManager.Instance.OnFirstCrateUnlock();
			m.CanDrag = false;
		}
		else if (TutorialManager.Instance.currentStep == TutorialStep.LetsDoItAgain && crateCell.CellIndex==2)
		{
			TutorialManager.Instance.OnSecondCrateUnlock();
			m.CanDrag = false;
		}

		// Spawns restored from saved data give no progress points, but their coins per second are
		// added either way.
		if (!onStart)
		{
			LevelSystem.Instance.AddProgressPoints(m.Index + 1);
		}
		GameManager.Instance.AddCoinsSec(CoinsProduce[m.Index]);
		
		Cell cell = null;
		
		if (crateCell!=null)
		{
			minionGO.transform.SetParent(crateCell.transform);
			cell = crateCell;
		}
		
		// When both a crate cell and a transform are given, the transform's cell wins because it
		// is applied last.
		if (cellTransform!=null)
		{
			minionGO.transform.SetParent(cellTransform.transform);
			cell = cellTransform.GetComponent<Cell>();
		}

		cell.IsEmpty = false;
		cell.DisplayNumber(m.Index);
		
		minionGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 25f);
		minionGO.transform.localScale = new Vector3(MapSettings.Instance.GetMinionScale(LevelSystem.Instance.CurrentLevel),
		                                            MapSettings.Instance.GetMinionScale(LevelSystem.Instance.CurrentLevel), 1f);
		minionGO.GetComponent<Minion>().SetCell(cell);
		m.PlayBounceAnimation();
	}

	public void OnMinionMerged(Minion m)
	{
		// m still holds the pre-merge index, so with LastUnlockedMinion 3, merging two index-3
		// minions discovers index 4.
		if (m.Index>LastUnlockedMinion-1)
		{
			NewMinionDiscovered(m);
		}
		else
		{
			LevelParticles.Instance.ShowParticles(m.GetCell().CellIndex);
		}

		// Both merged minions' output is removed and the upgraded one's added: with 4 and 10 coins
		// per second for indexes 2 and 3, the net change is plus 2.
		GameManager.Instance.AddCoinsSec(-CoinsProduce[m.Index]);
		GameManager.Instance.AddCoinsSec(-CoinsProduce[m.Index]);

		GameManager.Instance.AddCoinsSec(CoinsProduce[m.Index + 1]);
		// In the tutorial the first tap of RepeatedlyTapDoDrop starts the timer.
		if (TutorialManager.Instance.currentStep > TutorialStep.RepeatedlyTapDoDrop)
			Clicker.Instance.StartTimer();
		// Progress is the new index plus one, matching what SpawnMinion credits for a spawn.
		LevelSystem.Instance.AddProgressPoints(m.Index + 2);

		if (m.Index == 2 && TutorialManager.Instance.currentStep == TutorialStep.WaitingBeforeShop)
		{
			TutorialManager.Instance.DisplayShopMessage();
		}
		// The cell label shows the upgraded index, one above m.Index.
		m.transform.parent.GetComponent<Cell>().DisplayNumber(m.Index + 1);

		MysteryBox.Instance.DropMysteryBoxIfAvailable();

		SoundManager.Instance.PlaySound(Sounds.MinionMerge);

		Achievements.Instance.Increase(AchievementsEnum.LittleFarmer);
		m.PlayBounceAnimation();
	}

	void NewMinionDiscovered(Minion m)
	{
		LastUnlockedMinion = m.Index+1;
		TutorialManager.Instance.stepsGO[3].SetActive(false);
		StartCoroutine(StartDiscoveredEffect());
	}

	IEnumerator StartDiscoveredEffect()
	{
		SoundManager.Instance.PlaySound(Sounds.NewMinionDiscovered);
		_newMinionDiscoveredActivated = true;
		// From index 5 on, shop item LastUnlockedMinion minus 5 is unlocked, so index 5 unlocks
		// item 0.
		if (LastUnlockedMinion>4)
		{
			Shop.Instance.UnlockItem(LastUnlockedMinion-5);
		}
		// A close still pending from the last panel would hide this one.
		CancelInvoke("DeactivateNewMinionPanelWithDelay");
		NewMinionDiscGO.SetActive(true);
		TitleAnim.SetTrigger("Start");
		MinionAnim.GetComponent<Image>().sprite = Sprites[LastUnlockedMinion];
		MinionAnim.SetTrigger("Start");
		NameAnim.GetComponentInChildren<Text>().text = Names[LastUnlockedMinion];
		NameAnim.SetTrigger("Start");
		RaysAnim.SetTrigger("Forward");

		TapToContinueAnim.gameObject.SetActive(false);

		// Taps are ignored until this point, because _canTapToContinue is still false.
		yield return new WaitForSeconds(1.5f);
		TapToContinueAnim.gameObject.SetActive(true);
		TapToContinueAnim.SetTrigger("Start");

		_canTapToContinue = true;
	}

	public void OnClick_NewMinionDiscovered()
	{
		if (_canTapToContinue)
		{
			TitleAnim.SetTrigger("Back");
			MinionAnim.SetTrigger("Back");
			NameAnim.SetTrigger("Back");
			RaysAnim.SetTrigger("Back");
			// The panel is hidden half a second later, after the Back triggers have started.
			Invoke("DeactivateNewMinionPanelWithDelay", 0.5f);
			_newMinionDiscoveredActivated = false;
			GiftBox.Instance.StartIfAvailable();

			// Unlocks keyed to the newest index: rate-me at 3, 7, 9 and from 11 on, offers and
			// boxes at 4, the backend at 5, sharing at 6.
			if (LastUnlockedMinion == 3 || LastUnlockedMinion == 7 || LastUnlockedMinion == 9 || LastUnlockedMinion >= 11)
			{
				rateMeBoxSpawner.AllowToSpawnWithDelay();
			}

			if (LastUnlockedMinion == 4)
			{
				Purchaser.Instance.inAppButtonGO.SetActive(true);
				LimitedOfferTimer.Instance.Activate();
				MysteryBox.Instance.StartTimer();

				StickyBoxSpawner.AllowToSpawn();
			}
			if (LastUnlockedMinion == 5)
			{
				backend.InitWithDelay();
			}
			if (LastUnlockedMinion == 6)
			{
				sharingBoxSpawner.AllowToSpawnWithDelay();
			}

			if (TutorialManager.Instance.currentStep == TutorialStep.IdenticalCanBeMerged)
			{
				TutorialManager.Instance.OnMinionsMerged();
			}

			Achievements.Instance.Increase(AchievementsEnum.MergerExplorer);

			AnalyticsManager.Instance.SendEvent(AnalyticsEvent.MinionDiscovered);
			AnalyticsManager.Instance.SendEvent(AnalyticsEvent.DiscoverWorld1_Minion, LastUnlockedMinion);

			if (LastUnlockedMinion > 3)
			{
				Purchaser.Instance.inAppButtonGO.SetActive(true);
			}
			TapToContinueAnim.gameObject.SetActive(false);
			_canTapToContinue = false;

			SoundManager.Instance.PlaySound(Sounds.GotNewMinion);

			if (Shop.Instance.IsEnoughCoinsToBuyAnyMinion())
			{
				Shop.Instance.ShowExclamation();
			}
		}
	}

	void DeactivateNewMinionPanelWithDelay()
	{
		NewMinionDiscGO.SetActive(false);
	}

	public bool IsNewMinionDiscoveredActivated()
	{
		return _newMinionDiscoveredActivated;
	}

	/// <summary>
	/// indexes and cellsIndexes are parallel: entry i puts a minion of index indexes[i] into Map
	/// cell cellsIndexes[i], with no delay and no progress points.
	/// </summary>
	public void LoadMinionsOnStart(List<int> indexes, List<int> cellsIndexes)
	{
		for (int i=0; i<indexes.Count; i++)
		{
			SpawnMinionExecute(null, Map.Instance.Cells[cellsIndexes[i]].transform, indexes[i], 0f, true);
		}
	}
}
