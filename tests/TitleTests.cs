/*
 * Title-scene tests: the fade and bobbing sign, the menu cursor with Escape and quit, the
 * save-slot screen with delete and new game, the new-game setup, and the options with their save.
 * All input goes through key presses; results come from shown texts, positions, Engine flags and
 * files.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleFadesInBobsTheSignOpensTheMenuAndQuitsOnEscape()
    {
        Image fade = GameObject.Find("FadeImage").GetComponent<Image>();
        Transform sign = GameObject.Find("PAKmsg").transform;
        float signY = sign.position.y;
        // 30 frames in the fade is partly done and the sign has moved; by 70 the fade image is
        // off.
        Idle(30);
        Assert.InRange(fade.color.a, 0.3f, 0.7f);
        Assert.NotEqual(signY, sign.position.y);
        Idle(40);
        Assert.False(fade.enabled);

        // Any key, here X, swaps the sign for the menu; Escape closes it and a second Escape
        // requests quit.
        Press(KeyCode.X);
        Assert.Contains("ゲームをはじめる", Shown("MenuText"));
        Assert.Null(GameObject.Find("PAKmsg"));

        Press(KeyCode.Escape);
        Assert.Null(Shown("MenuText"));
        Assert.NotNull(GameObject.Find("PAKmsg"));
        Assert.False(Engine.QuitRequested);
        Press(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TitleMenuMovesItsCursorAndDecidesWithAOrReturn()
    {
        Press(KeyCode.Return);
        Assert.Equal("えらぶ：↑↓\n\nきめる：V\n\n", Shown("GuideText"));
        RectTransform icon = GameObject.Find("MenuSelectIcon").GetComponent<RectTransform>();
        float top = icon.anchoredPosition.y;

        // Rows are 40 units apart; Up twice from the second row wraps to the third, the quit row,
        // and Return decides like V.
        Press(KeyCode.DownArrow);
        Assert.Equal(top - 40f, icon.anchoredPosition.y);
        Press(KeyCode.V);
        Assert.Contains("＜Settings＞", Shown("OptionText"));
        Press(KeyCode.C);
        Idle(2);
        Assert.Null(Shown("OptionText"));

        Press(KeyCode.UpArrow, KeyCode.UpArrow);
        Assert.Equal(top - 80f, icon.anchoredPosition.y);
        Press(KeyCode.Return);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SaveSlotsShowTheirDataStartTheGameOrGoToNewGameAndDeleteAfterYes()
    {
        WriteSlot(1, 1, 2, 1);
        OpenSlots();
        // Slot 1 shows its date and area 2 printed as 03.
        string[] lines = Shown("SaveDataText").Split('\n');
        Assert.Contains("なし", lines[1]);
        Assert.Contains("2026/12/01 10:00:00", lines[4]);
        Assert.Contains("Stage：01-03（さち）", lines[5]);

        // D: delete slot 2 after Yes
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.NotNull(Shown("SelectYNText"));
        Assert.NotNull(Shown("DeleteMsgText"));
        // The first V keeps the file; Left then V deletes it.
        Press(KeyCode.V);
        Assert.True(File.Exists(SlotPath(1)));
        Press(KeyCode.LeftArrow);
        Press(KeyCode.V);
        Assert.False(File.Exists(SlotPath(1)));
        Assert.Contains("なし", Shown("SaveDataText").Split('\n')[4]);
        Assert.Null(Shown("DeleteMsgText"));

        // an empty slot goes to the new-game setup
        Press(KeyCode.V);
        Assert.Null(Shown("SaveDataText"));
        Assert.NotNull(Shown("NewGameText"));
    }

    [Fact]
    public void SlotWithDataStartsTheGameAndAClearedSlotStartsANewLap()
    {
        WriteSlot(0, 1, 2, 1);
        // Stage 999 marks slot 2 cleared; choosing it opens the new-game setup with Laps at 1.
        WriteSlot(2, 999, 0, 2);
        LoadSlot(0);
        Assert.Equal(GameInfo.SNum.Stage1, GameInfo.StageNum);
        Assert.Equal(2, GameInfo.AreaNum);

        Engine.LoadScene("TitleScene");
        OpenSlots();
        Assert.Contains("クリアデータ", Shown("SaveDataText"));
        Press(KeyCode.DownArrow, KeyCode.DownArrow);
        Press(KeyCode.V);
        Assert.NotNull(Shown("NewGameText"));
        Assert.Equal(1, SysData.ThisData.Laps);
    }

    [Fact]
    public void NewGameSetupChoosesCharacterAndModeAndBGoesBack()
    {
        OpenSlots();
        Press(KeyCode.V);
        // Right shows Kyoha, but C backs out without keeping her; in the second setup Left reaches
        // Kyoha and Left on the mode row picks Goat.
        Press(KeyCode.RightArrow);
        Assert.Contains("きょうは", Shown("NewGameText"));
        Press(KeyCode.C);
        Assert.Null(Shown("NewGameText"));
        Assert.Equal(Option.eTroubleshooter.sachi, SysData.GetTroubleshooter());
        Assert.Contains("ゲームをはじめる", Shown("MenuText"));

        Press(KeyCode.V, KeyCode.V);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow);
        Assert.Contains("ゴート", Shown("NewGameText"));
        Press(KeyCode.DownArrow);
        Press(KeyCode.V);
        WaitGameScene();
        Assert.Equal("GameScene", Engine.SceneName);
        Assert.NotNull(Heroine().GetComponent<CharKha>());
    }

    [Fact]
    public void TitleOptionsChangeScreenAndVolumesWithASampleAndSaveThem()
    {
        // Title options have no mode row; Right toggles full screen, and fields 1 to 4 of the
        // option file save the results.
        Press(KeyCode.V);
        Press(KeyCode.DownArrow);
        Press(KeyCode.V);
        Assert.DoesNotContain("ゲームモード", Shown("OptionText"));
        Press(KeyCode.RightArrow);
        Assert.Contains("フルスクリーン", Shown("OptionText"));
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow, KeyCode.RightArrow);
        Press(KeyCode.DownArrow);
        Hold(KeyCode.LeftArrow, 1);
        Press(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.RightArrow);
        Assert.Contains("sound: seSample (volume 0.12)", Log.ToString());
        Press(KeyCode.UpArrow);
        Press(KeyCode.Escape);

        Assert.Null(Shown("OptionText"));
        Assert.True(Screen.fullScreen);
        string[] option = ReadOption();
        Assert.Equal(new[] { "0", "1", "10", "15" }, option.Skip(1).Take(4).ToArray());
    }
}
