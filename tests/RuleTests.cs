/*
 * Rule tests that mostly call the game's static classes directly, playing frames only where a rule
 * needs them. They cover save slots that fail to read, coin bits and new laps in SysData, and
 * wrapping choices in Option and GameInfo. Also the control-target delay, left/right input, key
 * names in messages and the order of story events.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void SaveSlotsWithABadVersionShortLineOrBadNumberReadAsEmpty()
    {
        // Slot 0 gets a short version, slot 1 a five-field system line, slot 2 a letter in the
        // flags line.
        WriteSlot(0, 1, 3, 1);
        WriteSlot(1, 1, 3, 1);
        WriteSlot(2, 1, 3, 1);
        string[] bad = File.ReadAllLines(SlotPath(0));
        bad[1] = "1.0";
        File.WriteAllLines(SlotPath(0), bad);
        bad[1] = "1.0.0";
        bad[2] = "0,0,1,1,3";
        File.WriteAllLines(SlotPath(1), bad);
        bad[2] = "0,0,1,1,3,1,0,0,0,0";
        bad[4] = bad[4].Replace("0,0,0", "0,y,0");
        File.WriteAllLines(SlotPath(2), bad);

        OpenSlots();
        // Each slot takes three lines of the text, so entries 1, 4 and 7 belong to the three
        // slots.
        string[] lines = Shown("SaveDataText").Split('\n');
        Assert.Contains("なし", lines[1]);
        Assert.Contains("なし", lines[4]);
        Assert.Contains("なし", lines[7]);
    }

    [Fact]
    public void SysDataKeepsCoinBitsAndANewLapKeepsTheCharacter()
    {
        // 5 is binary 101, two coins; AddCoins(1, 15) adds 1 << 15 while bit 16 and index 10
        // change nothing, giving 5 + 32768.
        SysData.ThisData.SetCoins(5, 1);
        Assert.Equal(2, SysData.GetNumCoins(1));
        Assert.Equal(5, SysData.ThisData.GetCoins(1));
        SysData.AddCoins(1, 15);
        SysData.AddCoins(1, 16);
        SysData.AddCoins(10, 0);
        Assert.Equal(5 + (1 << 15), SysData.ThisData.GetCoins(1));

        SysData.ThisData.Laps = 4;
        SysData.SetTroubleshooter(Option.eTroubleshooter.kyoha);
        SysData.ThisData.FrontStage = 2;
        // A new lap raises 4 to 5, keeps the character, drops the front stage to 1 and clears the
        // coins.
        SysData.ClearData(true);
        Assert.Equal(5, SysData.ThisData.Laps);
        Assert.Equal(Option.eTroubleshooter.kyoha, SysData.GetTroubleshooter());
        Assert.Equal(1, SysData.ThisData.FrontStage);
        Assert.Equal(0, SysData.GetNumCoins(1));
    }

    [Fact]
    public void OptionSwitchesCharacterAndModeBackToKnownOnes()
    {
        // From sizuku false gives sachi, then true gives kyoha; from Trick true gives Sheep, then
        // false gives Goat.
        Option.Character = Option.eTroubleshooter.sizuku;
        Assert.Equal("？？？", Option.GetCharacterStr(Option.Character));
        Option.ChangeCharacter(false);
        Assert.Equal(Option.eTroubleshooter.sachi, Option.Character);
        Option.ChangeCharacter(true);
        Assert.Equal(Option.eTroubleshooter.kyoha, Option.Character);
        Option.GameMode = Option.GameModes.Trick;
        Option.ChangeGameMode(true);
        Assert.Equal(Option.GameModes.Sheep, Option.GameMode);
        Option.ChangeGameMode(false);
        Assert.Equal(Option.GameModes.Goat, Option.GameMode);
    }

    [Fact]
    public void StageChoiceWrapsAndTheControlTargetChangesAfterAWait()
    {
        // The choice wraps Stage2 to Stage1 and back, Home stays put, and 7 maps to Home.
        GameInfo.SetStageNumSfaSele(GameInfo.SNum.Stage2);
        GameInfo.SetStageNumSfaSelePls();
        Assert.Equal(GameInfo.SNum.Stage1, GameInfo.StageNumSfaSele);
        GameInfo.SetStageNumSfaSeleMns();
        Assert.Equal(GameInfo.SNum.Stage2, GameInfo.StageNumSfaSele);
        GameInfo.SetStageNumSfaSele(GameInfo.SNum.Home);
        GameInfo.SetStageNumSfaSeleMns();
        Assert.Equal(GameInfo.SNum.Home, GameInfo.StageNumSfaSele);
        Assert.Equal(GameInfo.SNum.Home, GameInfo.GetSNum(7));

        WriteSlot(0, 1, 2, 1, eventNum: 2);
        LoadSlot(0);
        Idle(15);
        Assert.Equal(GameInfo.CTgt.FH, GameInfo.ControlTgt);
        // V moves control to BefChar, a second V does not undo it, and the heroine takes over
        // between 6 and 15 frames later.
        Runner.Frame(KeyCode.V);
        Assert.Equal(GameInfo.CTgt.BefChar, GameInfo.ControlTgt);
        Runner.Frame(KeyCode.V);
        Idle(5);
        Assert.Equal(GameInfo.CTgt.BefChar, GameInfo.ControlTgt);
        Idle(10);
        Assert.Equal(GameInfo.CTgt.Char, GameInfo.ControlTgt);
    }

    [Fact]
    public void LeftAndRightTogetherStandStillAndTheSecondKeysSteer()
    {
        // Both arrows cancel to PLS_NONE; when D joins a held A, KeyLR is none but OnRight is set
        // and OnLeft cleared.
        Runner.Frame(KeyCode.LeftArrow, KeyCode.RightArrow);
        Assert.Equal(InfoKey.PLS_NONE, InfoKey.KeyLR);
        Runner.Frame(KeyCode.A);
        Assert.Equal(InfoKey.PLS_LEFT, InfoKey.KeyLR);
        Assert.True(InfoKey.OnLeft);
        Runner.Frame(KeyCode.A, KeyCode.D);
        Assert.Equal(InfoKey.PLS_NONE, InfoKey.KeyLR);
        Assert.False(InfoKey.OnLeft);
        Assert.True(InfoKey.OnRight);
    }

    [Fact]
    public void MessagesShowTheBoundKeysWithShortenedNames()
    {
        // 【】 markers become shortened key names; the MG form cuts Backspace to 8 letters and width
        // 6 keeps Righ and ft of RightShift.
        Option.KeyBtnA = KeyCode.Keypad5;
        Option.KeyBtnB = KeyCode.LeftControl;
        Option.KeyBtnC = KeyCode.Alpha1;
        Option.KeyBtnD = KeyCode.RightArrow;
        Assert.Equal("A:Pad5 B:LeftCtrl C:1 D:RightA", InfoMsg.CheckChangeMsg("A:【A】 B:【B】 C:【C】 D:【D】"));
        Assert.Equal("Backspac", Option.GetStrKeyNameMG(KeyCode.Backspace.ToString()));
        Assert.Equal("Righft", Option.GetStrKeyName("RightShift", 6, true));
    }
}

public class EventRuleTests : GameTest
{
    [Fact]
    public void EventsPlayInOrderHomeAfterStage1ThenStage2AndNeverTwice()
    {
        // At home eventNum 1 plays the home event, raising the counter to 2; the sofa then starts
        // Stage1's event, raising it to 3.
        WriteSlot(0, 0, 0, 2, eventNum: 1);
        LoadSlot(0);
        Assert.Equal("ここは、わるい夢のきょてんです。", Shown("EventText"));
        SkipEvent();
        Assert.Equal(2, SysData.GetFlags(SysData.eFlags.mainScEvNum));

        Hold(KeyCode.RightArrow, 115);
        Press(KeyCode.UpArrow, 30);
        Press(KeyCode.V);
        Assert.Equal(GameInfo.States.Event, GameInfo.State);
        Assert.StartsWith("ここは、ないとめあ牧場。", Shown("EventText"));
        Assert.Equal(3, SysData.GetFlags(SysData.eFlags.mainScEvNum));
        SkipEvent();

        // Retry after that event returns straight to play, so the event does not run again.
        Press(KeyCode.Z);
        Press(KeyCode.V, 60);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
    }
}
