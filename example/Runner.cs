// Unity's part: boots the game (prefabs, scenes, the project's layers, layer matrix and version, the data
// folder), runs the frames with the keys held, and prints what a player would see and hear change: shown
// texts, portraits, sounds and BGM, scenes, the stage and area, the game state and the heroine's position.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runner drives the program: Boot starts a game, Play and Frame step it, and Watch reports what
/// changed after each step.
/// </summary>
public static class Runner
{
    /// <summary>
    /// Where Print writes. Boot replaces it, and TextWriter.Null keeps Print harmless before Boot
    /// or when Boot is given null.
    /// </summary>
    static TextWriter output = TextWriter.Null;
    /// <summary>
    /// The last value seen for each Text component: its string, or null when it is hidden or empty.
    /// WatchText compares against it, so each change prints once.
    /// </summary>
    static readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    /// <summary>
    /// Sources reported by Engine.SoundPlayed since the last Watch. Watch prints them and then
    /// empties the list.
    /// </summary>
    static readonly List<AudioSource> started = new List<AudioSource>();
    /// <summary>
    /// The last printed value of each GameScene line. Report prints only when the new value
    /// differs, and Boot sets them to null so the first value always prints.
    /// </summary>
    static string lastArea, lastState, lastHeroine, lastPortraits;

    /// <summary>Starts the game as Unity would: TitleScene first, saves and options under dataPath.</summary>
    public static void Boot(string dataPath, TextWriter writer)
    {
        // Reset drops scenes, prefabs and event handlers, so everything below, the handlers
        // included, must come after it; a second Boot starts from nothing.
        Engine.Reset();
        output = writer ?? TextWriter.Null;
        shownTexts.Clear();
        started.Clear();
        lastArea = lastState = lastHeroine = lastPortraits = null;
        // GetFullPath makes a relative folder such as Data absolute against the current directory,
        // and saves and options share that folder.
        Application.dataPath = Path.GetFullPath(dataPath);
        Application.persistentDataPath = Application.dataPath;
        Application.version = "1.0.0";
        // Layer names and the matrix are set before any prefab or scene object calls
        // LayerMask.NameToLayer.
        SetLayerMatrix();
        Prefabs.Create();
        Scenes.Register();
        // Subscribed before the first LoadScene, so TitleScene is printed as well.
        Engine.SceneLoaded += name => Print("scene: " + name);
        Engine.SoundPlayed += source => started.Add(source);
        Engine.LoadScene("TitleScene");
        // Prints the state right after TitleScene is built, before any frame runs.
        Watch();
    }

    /// <summary>The project's layers (Unity's built-in ones, then its own from 8 on) and their collision matrix:
    /// UI touches nothing, pictures only the ground, HitCharOnly only Char.</summary>
    static void SetLayerMatrix()
    {
        // The array index is the layer number. The nulls leave 3, 6 and 7 unnamed, so Ground is 8,
        // Wall 9, and so on up to Picture at 16.
        Engine.SetLayerNames("Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Ground", "Wall", "Char", "FH", "Rim", "HitCharOnly", "Enemy", "Effect", "Picture");
        int ui = LayerMask.NameToLayer(NameLyr.StrUI);
        int picture = LayerMask.NameToLayer(NameLyr.StrPicture);
        int hitCharOnly = LayerMask.NameToLayer(NameLyr.StrHitCharOnly);
        // Each pair involving one of these three layers is set, including the layer paired with
        // itself, so UI does not even collide with UI.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(ui, layer, true);
            if (layer != LayerMask.NameToLayer(NameLyr.StrGround))
            {
                Physics2D.IgnoreLayerCollision(picture, layer, true);
            }
            if (layer != LayerMask.NameToLayer(NameLyr.StrChar))
            {
                Physics2D.IgnoreLayerCollision(hitCharOnly, layer, true);
            }
        }
    }

    /// <summary>One frame with these keys held.</summary>
    public static void Frame(params KeyCode[] keys)
    {
        Engine.Step(keys);
        Watch();
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        // Stops early once Application.Quit has set QuitRequested, so no frames run after a quit.
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Frame(keys);
        }
    }

    /// <summary>A typed line: the keys held by their KeyCode names, and "xN" to hold them N frames.</summary>
    public static void Play(string line)
    {
        var keys = new List<KeyCode>();
        int count = 1;
        // Splits on any whitespace. An empty line gives no words and runs one frame with no keys.
        foreach (string word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
        {
            KeyCode key;
            // A word starting with # ends the line; any words after it are ignored.
            if (word.StartsWith("#"))
            {
                break;
            }
            // x60 or X60 sets the frame count instead of adding a key, and if several appear the
            // last one wins. A lone x has length 1, so it is tried as a key name.
            if (word.Length > 1 && (word[0] == 'x' || word[0] == 'X') && int.TryParse(word.Substring(1), out count))
            {
                continue;
            }
            // Names match KeyCode case-insensitively. One unknown word drops the whole line, and
            // no frame runs.
            if (!Enum.TryParse(word, true, out key))
            {
                Console.Error.WriteLine("unknown key: " + word);
                return;
            }
            keys.Add(key);
        }
        Frames(count, keys.ToArray());
    }

    static void Print(string line)
    {
        output.WriteLine("[" + Engine.Frame + "] " + line);
    }

    static string Name(GameObject go)
    {
        // Instantiated copies end in (Clone); removing it prints the prefab's name.
        return go.name.Replace("(Clone)", "");
    }

    static void Watch()
    {
        foreach (AudioSource source in started)
        {
            if (source != null)
            {
                // BGM is printed with the BGM option volume and other sounds with the source's own
                // volume, both to two decimals.
                Print((source.GetComponent<BGMCtrl>() != null ? "bgm: " : "sound: ") + Name(source.gameObject)
                    + " (volume " + (source.GetComponent<BGMCtrl>() != null ? Option.GetNumVolumeBGM() : source.volume).ToString("0.00") + ")");
            }
        }
        started.Clear();

        // The area shows one more than GameInfo.AreaNum, so AreaNum 0 prints as area 1 after the
        // stage and a dash.
        string area = GameInfo.StageNum + "-" + (GameInfo.AreaNum + 1);
        string state = GameInfo.State.ToString();
        GameObject heroine = null;
        var portraits = new List<string>();
        // Objects yields live objects in creation order, so when two Player-tagged objects are
        // active the later one is reported.
        foreach (GameObject go in Engine.Objects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                WatchText(text);
            }
            if (go.tag == NameTag.Player && go.activeInHierarchy)
            {
                heroine = go;
            }
            Image face = go.GetComponent<Image>();
            if (face != null && go.GetComponent<UICharCtrl>() != null && go.activeInHierarchy)
            {
                // A portrait whose colour has red below 1 is printed with (next) after its name.
                portraits.Add(Name(go) + (face.color.r < 1f ? " (next)" : ""));
            }
        }
        // Area, state, portraits and heroine are printed only in GameScene. Texts and sounds print
        // in any scene.
        if (Engine.SceneName == "GameScene")
        {
            Report(ref lastArea, area, "area: ");
            Report(ref lastState, state, "state: ");
            Report(ref lastPortraits, string.Join(", ", portraits), "portraits: ");
            // A dash means no active heroine. Positions are rounded to one decimal, so a move
            // under 0.05 may print nothing.
            Report(ref lastHeroine, heroine == null ? "-" :
                heroine.transform.position.x.ToString("0.0") + ", " + heroine.transform.position.y.ToString("0.0"), "heroine: ");
        }
    }

    /// <summary>
    /// ref lets Report update the caller's last-value field in place.
    /// </summary>
    static void Report(ref string last, string now, string label)
    {
        if (now != last)
        {
            last = now;
            Print(label + now);
        }
    }

    static void WatchText(Text text)
    {
        // A text counts as shown only if its object is active in the hierarchy, the component is
        // enabled and its string is not empty; otherwise its value is null.
        bool shown = text.gameObject.activeInHierarchy && text.enabled && text.text != "";
        string now = shown ? text.text : null;
        string last;
        // A Text never seen before gives null here, so a new hidden text prints nothing and a new
        // shown one prints in full.
        shownTexts.TryGetValue(text, out last);
        if (now != last)
        {
            shownTexts[text] = now;
            string[] lines = now == null ? null : now.Replace("\r\n", "\n").Split('\n');
            string[] lastLines = last == null ? null : last.Replace("\r\n", "\n").Split('\n');
            // Only when the old and new texts have the same number of lines, and more than one,
            // are just the changed lines printed, numbered from 1: a three-line menu whose middle
            // line changes prints [2]. A text that disappears prints nothing.
            if (lines != null && lastLines != null && lines.Length == lastLines.Length && lines.Length > 1)
            {
                // 何行もある画面は、変わった行だけ
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i] != lastLines[i])
                    {
                        Print(Name(text.gameObject) + "[" + (i + 1) + "]: " + lines[i]);
                    }
                }
            }
            else if (lines != null)
            {
                // Otherwise the whole text prints on one line, with / between its lines.
                Print(Name(text.gameObject) + ": " + string.Join(" / ", lines));
            }
        }
    }
}
