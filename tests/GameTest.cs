using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the host, as a player at the terminal, with its own save folder,
/// and reads what was printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _saves = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter _console = Console.Out;
    readonly StringWriter _out = new StringWriter();
    string _log = "";

    /// <summary>A game that logs an error has broken a job, unless the test asks for it.</summary>
    protected bool ErrorsExpected;

    protected GameTest()
    {
        Application.persistentDataPath = _saves;
        Console.SetOut(_out);
    }

    /// <summary>Starts the game; a returning player past the tutorial unless told otherwise.</summary>
    protected void Start(bool tutorialDone = true)
    {
        if (tutorialDone)
            PlayerPrefs.SetInt("TutorialStep", (int)TutorialStep.Finished);
        Host.Load();
    }

    /// <summary>A game saved before this start at that level, whose newest kind is lastKind, with these kinds in Cell_1, Cell_2, ...</summary>
    protected static void Saved(int lastKind, int level, params int[] kinds)
    {
        PlayerPrefs.SetString("TotalCoins", "0");
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("LastUnlockedMinion", lastKind);
        PlayerPrefs.SetInt("AllMinionsCount", kinds.Length);
        for (int i = 0; i < kinds.Length; i++)
        {
            PlayerPrefs.SetInt("AllMinionsIndexes" + i, kinds[i]);
            PlayerPrefs.SetInt("AllMinionsCellsIndexes" + i, i);
        }
    }

    /// <summary>Merges Cell_1 into Cell_2, a new kind, and taps the discovery panel away.</summary>
    protected void Discover()
    {
        Play("wait 1", "drag 1 2", "wait 2", "tap NewMinionPanel", "wait 1");
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
    }

    protected void Restart()
    {
        Play("quit");
        Host.Load();
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string printed = _out.ToString();
        _out.GetStringBuilder().Clear();
        _log += printed;
        return printed;
    }

    protected static Cell Cell(int number) { return Map.Instance.Cells[number - 1]; }

    protected static GameObject Shown(string name) { return Host.Find(name); }

    protected static Minion MinionIn(int cell) { return Cell(cell).GetComponentInChildren<Minion>(); }

    protected static Crate CrateIn(int cell) { return Cell(cell).GetComponentInChildren<Crate>(); }

    /// <summary>The number of the cell holding an item of that name, or 0.</summary>
    protected static int CellWith(string item)
    {
        return Enumerable.Range(1, Map.Instance.Cells.Count).FirstOrDefault(n => Cell(n).Item != null && Cell(n).Item.name.StartsWith(item));
    }

    protected static int Crates() { return Map.Instance.Cells.Count(c => c.GetComponentInChildren<Crate>() != null); }

    protected static string Text(string name) { return Shown(name).GetComponent<UnityEngine.UI.Text>().text; }

    protected static bool Playing(string name, string state) { return Shown(name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

    protected static double Coins { get { return GameManager.Instance.TotalCoins; } }

    /// <summary>What the board's minions pay per round.</summary>
    protected static double BoardRate { get { return MinionsManager.Instance.Minions.Where(m => m).Sum(m => MinionsManager.Instance.CoinsProduce[m.Index]); } }

    /// <summary>Drops a crate (key B) into a random free cell and opens it; returns the cell.</summary>
    protected int DropAndOpen()
    {
        Play("key B", "wait 1");
        int cell = CellWith("Crate");
        Play("tap Cell_" + cell, "wait 1");
        return cell;
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Console.SetOut(_console);
        if (Directory.Exists(_saves))
            Directory.Delete(_saves, true);
        if (!ErrorsExpected)
            Assert.DoesNotContain("error:", _log + Printed());
    }
}
