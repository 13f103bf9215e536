/*
 * Persists and restores game progress in two stores: a binary file, read through SaveDataBinder
 * into a SaveData object, and a set of PlayerPrefs keys. On Start, one of the two loaders is
 * chosen by whether the file exists and by the PlayerPrefsSaveExist flag, which SaveToPlayerPrefs
 * sets to 1. Pausing or quitting writes PlayerPrefs, while the file writer also depends on
 * _canSave, which only LoadFromFile sets. Both loaders push values into the level, shop, minion,
 * timer and achievement singletons in the same order, then refresh the coin display after a delay.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DG.Tweening;

public class Save : SingletonBehaviour<Save> {

    /// <summary>
    /// Gates SaveToFile; it starts false and becomes true at the end of LoadFromFile, so a session
    /// that did not load from the file does not write it.
    /// </summary>
    bool _canSave;

	// Use this for initialization
	void Start ()
    {
        // Loading happens on Start, so every singleton it writes into must already be reachable
        // through Instance by then.
        CheckIfLoadFromFileAvailable();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only the move into pause saves; resuming passes false and does nothing.
        if (pauseStatus)
        {
            SaveToPlayerPrefs();
        }
    }

    private void OnApplicationQuit()
    {
        // Quitting is subject to the same time and tutorial checks inside SaveToPlayerPrefs, so an
        // early quit writes nothing.
        SaveToPlayerPrefs();
    }

    /// <summary>
    /// Saving to binary file
    /// </summary>
    void SaveToFile()
    {
        //Don't save if just entered game for not to break our saves
        if (Time.timeSinceLevelLoad > 15 && _canSave)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create replaces any existing savedata.dat, so each save is a full snapshot
            // rather than an update of the previous one.
            FileStream file   = File.Create(Application.persistentDataPath + "/savedata.dat");
            SaveData data  = new SaveData();
            data.TotalCoins = GameManager.Instance.TotalCoins;
            data.CPS = GameManager.Instance.CoinsSec;

            // Minions and the three crate kinds all go into the same two parallel lists: entry k
            // of AllMinionsIndexes pairs with entry k of AllMinionsCellsIndexes, with minions
            // first, then crates, mystery boxes and watch crates in that order.
            Minion[] allMinions = FindObjectsOfType<Minion>();
            for (int i = 0; i < allMinions.Length; i++)
            {
                data.AllMinionsIndexes.Add(allMinions[i].Index);
                data.AllMinionsCellsIndexes.Add(allMinions[i].GetCell().CellIndex);
            }

            data.CurrentLevel = LevelSystem.Instance.CurrentLevel;
            data.CurrentLevelProgress = LevelSystem.Instance.CurrentProgress;
            data.LastUnlockedMinionIndex = MinionsManager.Instance.LastUnlockedMinion;

            for (int i = 0; i < Shop.Instance.MinionItemsLst.Count; i++)
            {
                data.HowManyWasBoughtLst.Add(Shop.Instance.MinionItemsLst[i].HowManyBought);
            }

            //Crates
            Crate[] allCrates = FindObjectsOfType<Crate>();
            for (int i = 0; i < allCrates.Length; i++)
            {
                // A crate adds the minion it holds and the CellIndex of the Cell on its parent
                // transform, so each crate must sit directly under a Cell object.
                data.AllMinionsIndexes.Add(allCrates[i].MinionIndex);
                data.AllMinionsCellsIndexes.Add(allCrates[i].transform.parent.GetComponent<Cell>().CellIndex);
            }

            //Mystery boxes
            MysteryBoxCrate[] allMysteryBoxes = FindObjectsOfType<MysteryBoxCrate>();
            data.MysteryBoxesCount = allMysteryBoxes.Length;
            for (int i = 0; i < allMysteryBoxes.Length; i++)
            {
                // A mystery box holds no minion of its own and is saved as the minion six below
                // the last unlocked one, clamped at 0; LastUnlockedMinion 9 gives 3, and 4 gives
                // 0.
                int minionIndex = MinionsManager.Instance.LastUnlockedMinion - 6;
                if (minionIndex < 0)
                    minionIndex = 0;
                data.AllMinionsIndexes.Add(minionIndex);
                data.AllMinionsCellsIndexes.Add(allMysteryBoxes[i].transform.parent.GetComponent<Cell>().CellIndex);
            }

            //Watch to get minion crates
            WatchToGetMinionCrate[] allWatchCrates = FindObjectsOfType<WatchToGetMinionCrate>();
            for (int i = 0; i < allWatchCrates.Length; i++)
            {
                data.AllMinionsIndexes.Add(allWatchCrates[i].MinionIndex);
                data.AllMinionsCellsIndexes.Add(allWatchCrates[i].transform.parent.GetComponent<Cell>().CellIndex);
            }

            //Achievements
            for (int i = 0; i < Achievements.Instance.AchievementsLst.Count; i++)
            {
                // Three parallel lists with one entry per achievement in AchievementsLst order;
                // the loaders read them back by the same position.
                data.AchievementsCurrLevelLst.Add(Achievements.Instance.AchievementsLst[i].GetCurrLevel());
                data.AchievementsCurrPointsLst.Add(Achievements.Instance.AchievementsLst[i].GetCurrPoints());
                data.AchievementsRewardAvailableLst.Add(Achievements.Instance.AchievementsLst[i].GetRewardAvailable());
            }
            // Runs after the values were collected, so whatever it changes is not part of this
            // save.
            Achievements.Instance.UpdateAllAchievements();

            bf.Serialize(file, data);
            file.Close();
            
        }
    }

    void CheckIfLoadFromFileAvailable()
    {
        // The file is used only while the flag is 0, which is also what GetInt returns for a key
        // never written; once a PlayerPrefs save sets it to 1, PlayerPrefs wins even though the
        // file stays on disk.
        if (File.Exists(Application.persistentDataPath + "/savedata.dat") && PlayerPrefs.GetInt("PlayerPrefsSaveExist") == 0)
        {
            print("user have saves in file, but no have player prefs saves yet");
            LoadFromFile();
        }
        else if (File.Exists(Application.persistentDataPath + "/savedata.dat") && PlayerPrefs.GetInt("PlayerPrefsSaveExist") == 1)
        {
            print("user have saves in file and have player prefs saves");
            LoadFromPlayerPrefs();
        }
        else if (!File.Exists(Application.persistentDataPath + "/savedata.dat"))
        {
            print("user have no saves in file");
            // LoadFromPlayerPrefs does nothing when no coin total was ever stored, so a first run
            // starts from the scene's defaults.
            LoadFromPlayerPrefs();
        }
    }

    void LoadFromFile()
    {
        if (File.Exists(Application.persistentDataPath + "/savedata.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder restricts deserialization to SaveData and its list types; any other type
            // name in the file throws SerializationException out of this method, before _canSave
            // is set.
            bf.Binder = new SaveDataBinder();
            SaveData data;
            using (FileStream file = File.Open(Application.persistentDataPath + "/savedata.dat", FileMode.Open))
            {
                data = (SaveData)bf.Deserialize(file);
            }

            GameManager.Instance.TotalCoins = data.TotalCoins;
            LevelSystem.Instance.CurrentLevel = data.CurrentLevel;
            LevelSystem.Instance.CurrentProgress = data.CurrentLevelProgress;
            // Replays a level-up for every level from 0 through the saved one inclusive, so
            // CurrentLevel 3 calls OnLevelUp four times, for 0, 1, 2 and 3.
            for (int i = 0; i <= LevelSystem.Instance.CurrentLevel; i++)
            {
                Map.Instance.OnLevelUp(i);
            }
            LevelSystem.Instance.UpdateLevelUI();

            MinionsManager.Instance.LastUnlockedMinion = data.LastUnlockedMinionIndex;
            // Minions up to index 4 need no shop unlock; above that, items 0 to LastUnlockedMinion
            // - 5 are unlocked, so 7 unlocks items 0, 1 and 2.
            if (MinionsManager.Instance.LastUnlockedMinion > 4)
            {
                for (int i = 0; i < MinionsManager.Instance.LastUnlockedMinion - 4; i++)
                {
                    Shop.Instance.UnlockItem(i);
                }
            }

            MysteryBox.Instance.StartTimer();
            CoinsBox.Instance.StartTimerWithDelay();
            // Receives minions and all crate kinds together as one pair of parallel lists, in the
            // order SaveToFile wrote them.
            MinionsManager.Instance.LoadMinionsOnStart(data.AllMinionsIndexes, data.AllMinionsCellsIndexes);
            GiftBox.Instance.StartIfAvailable();

            // The loop runs over the saved count, so MinionItemsLst must have at least that many
            // items.
            for (int i = 0; i < data.HowManyWasBoughtLst.Count; i++)
            {
                Shop.Instance.MinionItemsLst[i].HowManyBought = data.HowManyWasBoughtLst[i];
            }

            // The loop runs over the current achievement count, so each saved achievement list
            // must be at least that long, or the indexer throws.
            for (int i = 0; i < Achievements.Instance.AchievementsLst.Count; i++)
            {
                Achievements.Instance.AchievementsLst[i].SetCurrLevel(data.AchievementsCurrLevelLst[i]);
                Achievements.Instance.AchievementsLst[i].SetCurrPoints(data.AchievementsCurrPointsLst[i]);
                Achievements.Instance.AchievementsLst[i].SetRewardAvailable(data.AchievementsRewardAvailableLst[i]);
            }
        }

        _canSave = true;
        // Invoke looks the method up by name; the coin display is refreshed one second and again
        // two seconds after loading.
        Invoke(nameof(UpdateUIWithDelay), 1);
        Invoke(nameof(UpdateUIWithDelay), 2);
    }

    void SaveToPlayerPrefs()
    {
        // Saves made in the first 20 seconds after a level load are skipped, so a quick pause
        // right after starting cannot overwrite progress with a half-loaded board. So are saves
        // before the tutorial's shop step, whose earlier steps rebuild their own board on resume.
        if (Time.timeSinceLevelLoad > 20f && TutorialManager.Instance.currentStep >= TutorialStep.OpenTheShop)
        {
            print("Save to player prefs");

            PlayerPrefs.SetString("TotalCoins", GameManager.Instance.TotalCoins.ToString());
            PlayerPrefs.SetString("CPS", GameManager.Instance.CoinsSec.ToString());

            // Minions take keys 0 to n-1 in the AllMinionsIndexes and AllMinionsCellsIndexes
            // series; crates and mystery boxes continue the numbering after them.
            Minion[] allMinions = FindObjectsOfType<Minion>();
            PlayerPrefs.SetInt("AllMinionsCount", allMinions.Length);
            for (int i = 0; i < allMinions.Length; i++)
            {
                PlayerPrefs.SetInt("AllMinionsIndexes" + i.ToString(), allMinions[i].Index);
                PlayerPrefs.SetInt("AllMinionsCellsIndexes" + i.ToString(), allMinions[i].GetCell().CellIndex);
            }

            PlayerPrefs.SetInt("CurrentLevel", LevelSystem.Instance.CurrentLevel);
            PlayerPrefs.SetInt("CurrentProgress", LevelSystem.Instance.CurrentProgress);
            PlayerPrefs.SetInt("LastUnlockedMinion", MinionsManager.Instance.LastUnlockedMinion);

            for (int i = 0; i < Shop.Instance.MinionItemsLst.Count; i++)
            {
                PlayerPrefs.SetInt("HowManyWasBoughtLst" + i.ToString(), Shop.Instance.MinionItemsLst[i].HowManyBought);
            }

            //Crates
            Crate[] allCrates = FindObjectsOfType<Crate>();
            // AllMinionsCount is rewritten as each group is added, and only the last write, after
            // the mystery boxes, stands; with 5 minions, 2 crates and 1 box the keys run from 0 to
            // 7 and the count ends at 8.
            PlayerPrefs.SetInt("AllMinionsCount", allMinions.Length + allCrates.Length);
            for (int i = 0; i < allCrates.Length; i++)
            {
                PlayerPrefs.SetInt("AllMinionsIndexes" + (allMinions.Length + i).ToString(), allCrates[i].MinionIndex);
                PlayerPrefs.SetInt("AllMinionsCellsIndexes" + (allMinions.Length + i).ToString(), allCrates[i].transform.parent.GetComponent<Cell>().CellIndex);
            }

            //Mystery boxes
            MysteryBoxCrate[] allMysteryBoxes = FindObjectsOfType<MysteryBoxCrate>();
            for (int i = 0; i < allMysteryBoxes.Length; i++)
            {
                // This is the same clamped value as in SaveToFile: six below the last unlocked
                // minion, never below 0.
                int minionIndex = MinionsManager.Instance.LastUnlockedMinion - 6;
                if (minionIndex < 0)
                    minionIndex = 0;
                PlayerPrefs.SetInt("AllMinionsIndexes" + (allMinions.Length + allCrates.Length + i).ToString(), minionIndex);
                PlayerPrefs.SetInt("AllMinionsCellsIndexes" + (allMinions.Length + allCrates.Length + i).ToString(), allMysteryBoxes[i].transform.parent.GetComponent<Cell>().CellIndex);
            }
            PlayerPrefs.SetInt("AllMinionsCount", allMinions.Length + allCrates.Length + allMysteryBoxes.Length);

            //Achievements
            for (int i = 0; i < Achievements.Instance.AchievementsLst.Count; i++)
            {
                PlayerPrefs.SetInt("AchievementsCurrLevelLst" + i.ToString(), Achievements.Instance.AchievementsLst[i].GetCurrLevel());
                PlayerPrefs.SetInt("AchievementsCurrPointsLst" + i.ToString(), Achievements.Instance.AchievementsLst[i].GetCurrPoints());
                // PlayerPrefs has no bool setter, so the flag is stored as 1 or 0 and read back by
                // comparing with 1.
                if (Achievements.Instance.AchievementsLst[i].GetRewardAvailable())
                    PlayerPrefs.SetInt("AchievementsRewardAvailableLst" + i.ToString(), 1);
                else
                    PlayerPrefs.SetInt("AchievementsRewardAvailableLst" + i.ToString(), 0);
            }
            
            // Makes CheckIfLoadFromFileAvailable prefer PlayerPrefs over the file from the next
            // start on.
            PlayerPrefs.SetInt("PlayerPrefsSaveExist", 1);
            // Written to disk now, as a paused app may be killed without a quit.
            PlayerPrefs.Save();
        }
    }

    void LoadFromPlayerPrefs()
    {
        // GetString returns an empty string for a missing key, so an empty TotalCoins means
        // nothing was saved, and the whole load, including the UI refresh, is skipped.
        if (!String.IsNullOrEmpty(PlayerPrefs.GetString("TotalCoins")))
        {
            GameManager.Instance.TotalCoins = Convert.ToDouble(PlayerPrefs.GetString("TotalCoins"));
            LevelSystem.Instance.CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
            LevelSystem.Instance.CurrentProgress = PlayerPrefs.GetInt("CurrentProgress");
            for (int i = 0; i <= LevelSystem.Instance.CurrentLevel; i++)
            {
                Map.Instance.OnLevelUp(i);
            }
            LevelSystem.Instance.UpdateLevelUI();

            MinionsManager.Instance.LastUnlockedMinion = PlayerPrefs.GetInt("LastUnlockedMinion");
            if (MinionsManager.Instance.LastUnlockedMinion > 4)
            {
                for (int i = 0; i < MinionsManager.Instance.LastUnlockedMinion - 4; i++)
                {
                    Shop.Instance.UnlockItem(i);
                }
            }

            MysteryBox.Instance.StartTimer();

            List<int> minionsIndexes = new List<int>();
            List<int> minionsCellsIndexes = new List<int>();
            // Keys are read for i from 0 to AllMinionsCount - 1; a missing key reads as 0, which
            // gives minion 0 in cell 0.
            for (int i = 0; i < PlayerPrefs.GetInt("AllMinionsCount"); i++)
            {
                minionsIndexes.Add(PlayerPrefs.GetInt("AllMinionsIndexes" + i.ToString()));
                minionsCellsIndexes.Add(PlayerPrefs.GetInt("AllMinionsCellsIndexes" + i.ToString()));
            }
            MinionsManager.Instance.LoadMinionsOnStart(minionsIndexes, minionsCellsIndexes);
            GiftBox.Instance.StartIfAvailable();

            // Unlike the file loader, this loop runs over the current shop list, so items that
            // were never saved read as 0 bought.
            for (int i = 0; i < Shop.Instance.MinionItemsLst.Count; i++)
            {
                Shop.Instance.MinionItemsLst[i].HowManyBought = PlayerPrefs.GetInt("HowManyWasBoughtLst" + i.ToString());
            }

            // Achievements with no stored keys come back with level 0, points 0 and no reward
            // available.
            for (int i = 0; i < Achievements.Instance.AchievementsLst.Count; i++)
            {
                Achievements.Instance.AchievementsLst[i].SetCurrLevel(PlayerPrefs.GetInt("AchievementsCurrLevelLst" + i.ToString()));
                Achievements.Instance.AchievementsLst[i].SetCurrPoints(PlayerPrefs.GetInt("AchievementsCurrPointsLst" + i.ToString()));
                Achievements.Instance.AchievementsLst[i].SetRewardAvailable(PlayerPrefs.GetInt("AchievementsRewardAvailableLst" + i.ToString()) == 1);
            }
            // There is a single refresh here, one second after loading.
            Invoke(nameof(UpdateUIWithDelay), 1);
        }
    }

    /// <summary>
    /// Shows the coin total as it is and CoinsSec divided by 2; a CoinsSec of 40 is displayed as
    /// 20.
    /// </summary>
    void UpdateUIWithDelay()
    {
        UIManager.Instance.DisplayTotalCoins(GameManager.Instance.TotalCoins);
        UIManager.Instance.DisplayCoinsSec(GameManager.Instance.CoinsSec / 2d);
    }

    //CONTEXT MENU
    [ContextMenu("Remove Save")]
    public static void RemoveSave()
    {
        // Deletes only the binary file and keeps every PlayerPrefs key, including
        // PlayerPrefsSaveExist, so the next start loads from PlayerPrefs; print works in a static
        // method because MonoBehaviour declares it static.
        if (File.Exists(Application.persistentDataPath + "/savedata.dat"))
        {
            File.Delete(Application.persistentDataPath + "/savedata.dat");
        }
        print("saves removed from file");
    }
}

/// <summary>
/// Serializable class for save in binary file
/// </summary>
[Serializable]
public class SaveData
{
    /// <summary>
    /// Written by BinaryFormatter, so its own type and the List&lt;int&gt; and List&lt;bool&gt;
    /// field types are exactly what SaveDataBinder admits on load.
    /// </summary>
    public double TotalCoins;
    public double CPS;
    public int CurrentLevel;
    public int CurrentLevelProgress;
    /// <summary>
    /// These two lists are parallel: position k pairs a minion index with the cell it occupies, and
    /// crate entries are appended after the minions.
    /// </summary>
    public List<int> AllMinionsIndexes       = new List<int>();
    public List<int> AllMinionsCellsIndexes  = new List<int>();

    public int LastUnlockedMinionIndex;
    public List<int> HowManyWasBoughtLst = new List<int>();
    public List<int> AchievementsCurrLevelLst = new List<int>();
    public List<int> AchievementsCurrPointsLst = new List<int>();
    public List<bool> AchievementsRewardAvailableLst = new List<bool>();
    public int MysteryBoxesCount;
}

/// <summary>
/// Allows only the save data types to be read from the binary save file
/// </summary>
sealed class SaveDataBinder : SerializationBinder
{
    /// <summary>
    /// SaveData is matched by its full type name alone, while other names are resolved with their
    /// assembly and must come out exactly as List&lt;int&gt; or List&lt;bool&gt;; a name that
    /// Type.GetType cannot resolve yields null, matches neither, and throws like any other type.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(SaveData).FullName)
            return typeof(SaveData);

        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == typeof(List<int>) || type == typeof(List<bool>))
            return type;

        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}
