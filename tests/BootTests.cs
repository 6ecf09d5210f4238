/*
 * With an option file written in the save folder, Boot must load its volumes, full-screen flag and
 * KeyBtnA key into Option and put Screen into full screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootMakesTheSaveFolderThenReadsTheOptionFile()
    {
        Assert.True(Directory.Exists(SaveDir));
        WriteOption("1,0,1,40,60,98,99,120,122,119,115,97,100,14,15,16,17,18,19,20");

        Boot();

        Assert.Equal(40f, Option.VolumeBGM);
        Assert.Equal(60f, Option.VolumeSE);
        Assert.True(Option.FlagFullScreen);
        Assert.Equal(KeyCode.B, Option.KeyBtnA);
        Assert.True(Screen.fullScreen);
    }
}
