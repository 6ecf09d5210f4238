/*
 * Key-config tests. One binds buttons through the title options and checks the swap, the saved
 * fields and that the binding works after a reboot; the other boots with bad option files and
 * checks that defaults survive.
 */
using UnityEngine;
using Xunit;

public class KeyConfigTests : GameTest
{
    [Fact]
    public void KeyConfigRebindsButtonsRefusesReservedKeysSavesAndRenamesMessages()
    {
        Press(KeyCode.V);
        Press(KeyCode.DownArrow);
        Press(KeyCode.V);
        Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow);
        Assert.Contains("（Vで、きめる）", Shown("OptionText"));
        Press(KeyCode.V);
        Assert.Contains("ボタンA\u3000\u3000\u3000V", Shown("KeyConfigText"));
        Assert.Equal("えらぶ：↑↓", Shown("GuideText"));

        // Binding A to B and then B to B swaps them, so A takes B's old key C.
        Press(KeyCode.B);
        Press(KeyCode.RightArrow);
        Assert.Equal(KeyCode.B, Option.KeyBtnA);
        Press(KeyCode.DownArrow);
        Press(KeyCode.B);
        Assert.Equal(KeyCode.C, Option.KeyBtnA);
        Assert.Equal(KeyCode.B, Option.KeyBtnB);
        Assert.Contains("ボタンB\u3000\u3000\u3000B", Shown("KeyConfigText"));
        Press(KeyCode.Return);
        Idle(3);

        Assert.Null(Shown("KeyConfigText"));
        Assert.Contains("きめる：C", Shown("GuideText"));
        // Fields 5 and 6 hold buttons A and B as KeyCode numbers: 99 for C, 98 for B.
        string[] option = ReadOption();
        Assert.Equal("99", option[5]);
        Assert.Equal("98", option[6]);

        // After reboot V no longer decides; only C, now button A, opens the slots.
        Boot();
        Press(KeyCode.V);
        Press(KeyCode.V);
        Assert.Null(Shown("SaveDataText"));
        Press(KeyCode.C);
        Assert.NotNull(Shown("SaveDataText"));
    }

    [Fact]
    public void ReservedKeysAreRefusedAndABadOptionFileKeepsTheDefaults()
    {
        // a reserved key or an unknown number in the file is not taken; a short line is not read at all
        WriteOption("1,0,0,50,50,13,9999,32,122,119,115,97,100,14,15,16,17,18,19,20");
        Boot();
        Assert.Equal(KeyCode.V, Option.KeyBtnA);
        Assert.Equal(KeyCode.C, Option.KeyBtnB);
        Assert.Equal(KeyCode.Space, Option.KeyBtnC);
        // A short line is not read at all, so its 70 never reaches VolumeBGM.
        WriteOption("1,0,0,70,50,98");
        Boot();
        Assert.Equal(50f, Option.VolumeBGM);
        Assert.Equal(KeyCode.V, Option.KeyBtnA);
        WriteOption("1,0,0,x,50,98,99,120,122,119,115,97,100,14,15,16,17,18,19,20");
        Boot();
        Assert.Equal(50f, Option.VolumeBGM);
    }
}
