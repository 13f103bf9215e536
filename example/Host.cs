using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Loads the game's scene, runs the player loop and turns commands into a player's taps, drags and keys,
/// as Unity's event system would deliver them.
/// </summary>
public static class Host
{
    static GameObject _scene;

    public static void Load()
    {
        // The device's screen: $GAME_SCREEN_WIDTH x $GAME_SCREEN_HEIGHT pixels at $GAME_SCREEN_DPI, a phone unless given.
        Screen.width = (int)Setting("GAME_SCREEN_WIDTH", 1080);
        Screen.height = (int)Setting("GAME_SCREEN_HEIGHT", 1920);
        Screen.dpi = Setting("GAME_SCREEN_DPI", 440);
        _scene = GameScene.Load();
        // The first frames pass before the player can act: saved minions are back on the board.
        PlayerLoop.Run(0.1f);
    }

    /// <summary>Runs one command, then a frame; false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0] + "/" + (words.Length - 1))
        {
            case "tap/1":
                Press(Find(words[1]), 0f);
                break;
            case "hold/2":
                Press(Find(words[1]), Seconds(words[2]));
                break;
            case "drag/2":
                Drag(Find(CellName(words[1])), Find(CellName(words[2])));
                break;
            case "key/1":
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wait/1":
                PlayerLoop.Run(Seconds(words[1]));
                return true;
            case "pause/0":
                PlayerLoop.Pause(true);
                break;
            case "resume/0":
                PlayerLoop.Pause(false);
                break;
            case "show/0":
                Show();
                return true;
            case "quit/0":
                PlayerLoop.Quit();
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        PlayerLoop.RunFrame();
        return true;
    }

    static float Setting(string name, float value)
    {
        string text = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(text) ? value : float.Parse(text, CultureInfo.InvariantCulture);
    }

    static float Seconds(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string CellName(string cell)
    {
        return char.IsDigit(cell[0]) ? "Cell_" + cell : cell;
    }

    /// <summary>The first active object with that name, or whose path ends with it (A/B).</summary>
    public static GameObject Find(string name)
    {
        GameObject found = Active(_scene.transform).FirstOrDefault(t => ("/" + Path(t)).EndsWith("/" + name))?.gameObject;
        if (found == null)
            Console.WriteLine("no active object " + name);
        return found;
    }

    static IEnumerable<Transform> Active(Transform t)
    {
        if (!t.gameObject.activeSelf)
            yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (Transform child in Active(t.GetChild(i)))
                yield return child;
        }
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    // Pointer down, the time held, pointer up, then the click: on the object's button, or the first one inside it (a cell's item).
    static void Press(GameObject target, float seconds)
    {
        if (target == null)
            return;
        Button button = target.GetComponent<Button>() ?? target.GetComponentInChildren<Button>();
        GameObject pressed = button != null ? button.gameObject : target;
        var data = new PointerEventData();
        Call(() => pressed.GetComponent<IPointerDownHandler>()?.OnPointerDown(data));
        PlayerLoop.Run(seconds);
        Call(() => pressed.GetComponent<IPointerUpHandler>()?.OnPointerUp(data));
        if (button != null && button.interactable)
            Call(button.onClick.Invoke);
        else if (button == null && pressed.GetComponent<IPointerDownHandler>() == null)
            Console.WriteLine("nothing to tap at " + target.name);
    }

    // From a cell's item to another cell, in Unity's order: begin, drag, drop on the cell under the pointer, end.
    static void Drag(GameObject from, GameObject to)
    {
        if (from == null || to == null)
            return;
        GameObject item = (from.GetComponentInChildren<IBeginDragHandler>() as Component)?.gameObject;
        if (item == null)
        {
            Console.WriteLine("nothing to drag in " + from.name);
            return;
        }
        var data = new PointerEventData();
        Input.mousePosition = to.transform.position;
        Call(() => item.GetComponent<IBeginDragHandler>().OnBeginDrag(data));
        Call(() => item.GetComponent<IDragHandler>().OnDrag(data));
        Call(() => to.GetComponent<IDropHandler>().OnDrop(data));
        Call(() => item.GetComponent<IEndDragHandler>().OnEndDrag(data));
    }

    // A handler's exception is logged, as Unity's event system does, and play goes on.
    static void Call(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>Prints what the screen shows: the layout, the board cell by cell, then every other shown part with its texts and buttons.</summary>
    public static void Show()
    {
        Console.WriteLine("layout: " + MapSettings.Instance.DeviceType + ", cells " + Map.Instance.grid.cellSize.x + "x" + Map.Instance.grid.cellSize.y);
        foreach (Cell cell in Map.Instance.Cells)
        {
            Minion minion = cell.GetComponentInChildren<Minion>();
            Crate crate = cell.GetComponentInChildren<Crate>();
            string shown = minion != null ? "minion kind " + minion.Index : crate != null ? "crate kind " + crate.MinionIndex
                : cell.Item == null ? "empty" : cell.Item.name.Replace("(Clone)", "");
            if (cell.NumberText.transform.parent.gameObject.activeSelf)
                shown += " [" + cell.NumberText.text + "]";
            Console.WriteLine(cell.name + ": " + shown);
        }
        Transform canvas = Find("Canvas").transform;
        foreach (Transform part in Active(canvas).Where(t => t.parent == canvas || t.parent.name == "HUD"))
        {
            if (part.name == "Grid" || part.name == "HUD")
                continue;
            var seen = Active(part).Select(t => t.GetComponent<Text>() != null && t.GetComponent<Text>().text != ""
                    ? t.name + " \"" + t.GetComponent<Text>().text + "\""
                    : t.GetComponent<Button>() != null ? "[" + t.name + "]" : null)
                .Where(s => s != null);
            if (seen.Any() || part.childCount == 0)
                Console.WriteLine(part.name + ": " + string.Join(", ", seen));
        }
    }
}
