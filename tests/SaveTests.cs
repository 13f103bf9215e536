/*
 * Checks what survives a restart. A pause after 20 seconds of play writes the game state that the
 * next start restores. An older binary save file is read only while no prefs save is flagged.
 * Write puts raw objects into that file with BinaryFormatter, so the load path can also be fed
 * data that is not a save.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void APauseAfterTwentySecondsKeepsTheGameForTheNextStart()
    {
        Saved(3, 0, 3, 3, 1);
        PlayerPrefs.SetString("TotalCoins", "5000");
        Start();
        Play("drag 1 2", "wait 2", "tap NewMinionPanel", "key L", "tap ShopButton", "tap ShopItem_1", "wait 1");
        Play("pause");
        // Pausing before 20 seconds have passed leaves the prefs save flag at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerPrefsSaveExist"));

        Play("resume", "wait 20", "pause");
        // A paused app may be killed without a quit, so the save is on disk already.
        Assert.Contains("\"PlayerPrefsSaveExist\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
        double coins = GameManager.Instance.TotalCoins;
        int progress = LevelSystem.Instance.CurrentProgress;
        // Each cell is recorded as its minion's Index, a crate's MinionIndex, or -1 when empty, so
        // the crate bought from the shop is later compared as the minion it contains.
        int[] board = Map.Instance.Cells.Select(c => c.GetComponentInChildren<Minion>() != null ? c.GetComponentInChildren<Minion>().Index
            : c.GetComponentInChildren<Crate>() != null ? c.GetComponentInChildren<Crate>().MinionIndex : -1).ToArray();
        Restart();
        // The last argument sets a precision of 6 decimal places for the double comparison.
        Assert.Equal(coins, GameManager.Instance.TotalCoins, 6);
        Play("wait 1");
        // The unopened shop crate comes back as a minion that pays and is counted.
        double coinsSec = board.Where(k => k >= 0).Sum(k => MinionsManager.Instance.CoinsProduce[k]);
        Assert.Equal(coinsSec, GameManager.Instance.CoinsSec, 6);
        // The coins per second text shows half of CoinsSec, formatted with 2 decimals.
        Assert.Equal(Utilities.NiceFormatCPS(coinsSec / 2, 2), UIManager.Instance.CoinsSecText.text);
        Assert.Equal(1, LevelSystem.Instance.CurrentLevel);
        Assert.Equal(progress, LevelSystem.Instance.CurrentProgress);
        Assert.Equal(7, Map.Instance.Cells.Count);
        Assert.Equal(board, Map.Instance.Cells.Select(c => c.GetComponentInChildren<Minion>() != null ? c.GetComponentInChildren<Minion>().Index : -1));
        Assert.Equal(4, MinionsManager.Instance.LastUnlockedMinion);
        Assert.Equal(1, Shop.Instance.MinionItemsLst[0].HowManyBought);
        Assert.Equal(2, Achievements.Instance.AchievementsLst[0].GetCurrPoints());
        Assert.Equal(TutorialStep.Finished, TutorialManager.Instance.currentStep);
    }

    [Fact]
    public void TheOlderSaveFileIsReadOnlyWhileNoPrefsSaveExistsAndHoldsOnlySaveData()
    {
        // The save holds five achievement entries, one shop count and two minions whose cell
        // indexes 0 and 7 show up below as MinionIn(1) and MinionIn(8), so the board grows to 8
        // cells.
        var data = new SaveData { TotalCoins = 1234, CurrentLevel = 2, CurrentLevelProgress = 3, LastUnlockedMinionIndex = 5 };
        data.AllMinionsIndexes.AddRange(new[] { 4, 5 });
        data.AllMinionsCellsIndexes.AddRange(new[] { 0, 7 });
        data.HowManyWasBoughtLst.Add(3);
        for (int i = 0; i < 5; i++)
        {
            data.AchievementsCurrLevelLst.Add(1);
            data.AchievementsCurrPointsLst.Add(6);
            data.AchievementsRewardAvailableLst.Add(false);
        }
        Write(data);
        Start();
        Play("wait 1.1");
        // 1234 coins display as 1.23K.
        Assert.Equal("1.23K", UIManager.Instance.TotalCoinsText.text);
        Assert.Equal("162", UIManager.Instance.CoinsSecText.text);
        Assert.Equal(2, LevelSystem.Instance.CurrentLevel);
        Assert.Equal(8, Map.Instance.Cells.Count);
        Assert.Equal(4, MinionIn(1).Index);
        Assert.Equal(5, MinionIn(8).Index);
        Assert.Equal(3, Shop.Instance.MinionItemsLst[0].HowManyBought);
        Assert.Equal(6, Achievements.Instance.AchievementsLst[4].GetCurrPoints());

        // Once the prefs save flag is 1 the save file is ignored, and the level falls back to 0.
        PlayerPrefs.SetInt("PlayerPrefsSaveExist", 1);
        Restart();
        Assert.Equal(0, LevelSystem.Instance.CurrentLevel);

        PlayerPrefs.SetInt("PlayerPrefsSaveExist", 0);
        Write(new List<string> { "not a save" });
        // Set before the restart, since the failed load happens during it and logs a
        // SerializationException.
        ErrorsExpected = true;
        Restart();
        Assert.Contains("error: SerializationException", Printed());
        Assert.Equal(0, LevelSystem.Instance.CurrentLevel);
    }

    static void Write(object data)
    {
        using (FileStream file = File.Create(Application.persistentDataPath + "/savedata.dat"))
            new BinaryFormatter().Serialize(file, data);
    }
}
