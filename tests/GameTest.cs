// The tests' common part: each test boots the game as example/ does, in its own data folder, and plays it
// with keys through Runner, the way a player types them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the game's statics, so the assembly attribute above runs them one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A fresh folder per test, so no save or option file carries over.
    /// </summary>
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "bungbung-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Log = new StringWriter();

    protected string SaveDir { get { return Path.Combine(Data, "Resources", "svdat"); } }

    protected GameTest()
    {
        // a new process: the game's statics as they start
        Option.VolumeBGM = 0;
        Option.VolumeSE = 0;
        Option.FlagFullScreen = false;
        KeySetProc.CheckKeyConf();
        CharCtrl.FlagReInit = false;
        SysData.ThisData = new SysData.SysInfo();
        SysData.NumLoadFile = 0;
        GameInfo.ClearStatics();
        GameInfo.SetFlagInRimTopFH(false);
        // Steps the control target round until it is FH, where a fresh start has it.
        while (GameInfo.ControlTgt != GameInfo.CTgt.FH)
        {
            GameInfo.ChangeControlTgt();
            GameInfo.SetControlTgt();
        }
        // Booted last, so the boot sees the statics reset above.
        Boot();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(Data))
        {
            Directory.Delete(Data, true);
        }
    }

    protected void Boot()
    {
        Runner.Boot(Data, Log);
    }

    protected static void Idle(int frames)
    {
        Runner.Frames(frames);
    }

    protected static void Hold(KeyCode key, int frames)
    {
        Runner.Frames(frames, key);
    }

    /// <summary>A key pressed for a frame, then a few idle frames.</summary>
    protected static void Press(KeyCode key, int wait = 3)
    {
        Runner.Frame(key);
        Runner.Frames(wait);
    }

    /// <summary>
    /// Each key is its own press with three idle frames after it.
    /// </summary>
    protected static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Press(key);
        }
    }

    protected static T Find<T>() where T : Component
    {
        return Engine.Objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
    }

    protected static GameObject Heroine()
    {
        return GameObject.FindGameObjectWithTag(NameTag.Player);
    }

    /// <summary>The text of a shown Text, or null.</summary>
    protected static string Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        // Null when no such object is found, which tests use for a hidden window.
        return go == null ? null : go.GetComponent<Text>().text;
    }

    protected void WriteOption(string line)
    {
        Directory.CreateDirectory(SaveDir);
        File.WriteAllText(Path.Combine(SaveDir, "12s_OptionData.save"), line);
    }

    protected string[] ReadOption()
    {
        return File.ReadAllText(Path.Combine(SaveDir, "12s_OptionData.save")).Split(',');
    }

    /// <summary>A save slot as the game writes it: date, version, system line, coins, flags.</summary>
    protected void WriteSlot(int slot, int stage, int area, int newStage, int character = 0, int mode = 1, int eventNum = 0, int coins1 = 0)
    {
        Directory.CreateDirectory(SaveDir);
        string zeros = string.Join(",", Enumerable.Repeat("0", 99));
        string flags = eventNum + "," + zeros;
        string coins = "0," + coins1 + "," + string.Join(",", Enumerable.Repeat("0", 98));
        // Lines: date, version, system line, coins, flags; tests read the system line at index 2
        // and coins at 3.
        File.WriteAllText(Path.Combine(SaveDir, "12s_GameData" + slot + ".save"),
            "2026/12/01 10:00:00\r\n1.0.0\r\n0," + character + "," + mode + "," + stage + "," + area + "," + newStage
            + ",0,0,0,0\r\n" + coins + "\r\n" + flags + "\r\n");
    }

    protected string SlotPath(int slot)
    {
        return Path.Combine(SaveDir, "12s_GameData" + slot + ".save");
    }

    /// <summary>From the title to the save slots (any key, then ゲームをはじめる).</summary>
    protected static void OpenSlots()
    {
        Idle(10);
        Press(KeyCode.V);
        Press(KeyCode.Return);
    }

    /// <summary>Loads a slot that holds data and waits for the game scene.</summary>
    protected static void LoadSlot(int slot)
    {
        OpenSlots();
        // Slot n is n Down presses below the first.
        for (int i = 0; i < slot; i++)
        {
            Press(KeyCode.DownArrow);
        }
        Press(KeyCode.V);
        WaitGameScene();
    }

    /// <summary>A new game in the first slot: character and mode moved with Right, then "ready".</summary>
    protected static void NewGame(bool kyoha = false, bool goat = false)
    {
        OpenSlots();
        Press(KeyCode.V);
        if (kyoha) Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        if (goat) Press(KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.V);
        WaitGameScene();
    }

    protected static void WaitGameScene()
    {
        // Up to 300 frames for the scene, then 3 more for it to start.
        for (int i = 0; i < 300 && Engine.SceneName != "GameScene"; i++)
        {
            Runner.Frame();
        }
        Idle(3);
    }

    /// <summary>Presses A until the story event ends.</summary>
    protected static void SkipEvent()
    {
        for (int i = 0; i < 40 && GameInfo.State == GameInfo.States.Event; i++)
        {
            Press(KeyCode.V, 20);
        }
        Idle(5);
    }
}
