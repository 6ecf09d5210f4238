using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : GameTest
{
    [Fact]
    public void StartGameSavesTheSlotFadesOutAndLoadsTheGameSceneWithProgress()
    {
        OpenSlots();
        Press(KeyCode.V);
        Press(KeyCode.DownArrow, KeyCode.DownArrow);
        Press(KeyCode.V);
        Assert.True(File.Exists(SlotPath(0)));
        Assert.StartsWith("0,0,1,1,0,1,", File.ReadAllLines(SlotPath(0))[2]);
        Image fade = GameObject.Find("FadeImage").GetComponent<Image>();
        Idle(30);
        Assert.InRange(fade.color.a, 0.3f, 0.7f);
        WaitGameScene();
        Assert.Matches(@"LoadingText: Now Loading\.\.\. 00%[\s\S]*LoadingText: Now Loading\.\.\. [1-9]0%[\s\S]*scene: GameScene", Log.ToString());
        Assert.Equal(GameInfo.SNum.Stage1, GameInfo.StageNum);
    }

    [Fact]
    public void HomeBaseSofaChoosesAnUnlockedStageAndGoesThere()
    {
        WriteSlot(0, 0, 0, 2, eventNum: 2);
        LoadSlot(0);
        Assert.Equal(GameInfo.SNum.Home, GameInfo.StageNum);
        Assert.Contains("bgm: BugiiBeer", Log.ToString());
        Hold(KeyCode.RightArrow, 115);
        Assert.Contains("ソファーにすわる", Shown("MsgL"));
        Press(KeyCode.UpArrow, 30);
        Assert.Equal(GameInfo.States.MoveSelect, GameInfo.State);
        Assert.Equal("Stage：02", Shown("HukiText"));
        Press(KeyCode.LeftArrow);
        Assert.Equal("Stage：01", Shown("HukiText"));
        Press(KeyCode.C, 20);
        Assert.Null(Shown("HukiText"));
        Assert.Equal(GameInfo.States.Game, GameInfo.State);

        Press(KeyCode.UpArrow, 30);
        Press(KeyCode.RightArrow);
        Press(KeyCode.V);
        Assert.Equal(GameInfo.SNum.Stage2, GameInfo.StageNum);
        Assert.Equal(0, GameInfo.AreaNum);
    }
}

public class AreaTests : GameTest
{
    static Rigidbody2D DroppingFH()
    {
        Transform fhs = GameObject.Find("GameController").transform.Find("FHs");
        return fhs.Cast<Transform>().Select(t => t.GetComponent<Rigidbody2D>())
            .LastOrDefault(b => b != null && b.bodyType == RigidbodyType2D.Dynamic);
    }

    [Fact]
    public void FootholdDropsIsSteeredRotatedAndDroppedThenTheHeroineTakesOver()
    {
        WriteSlot(0, 1, 2, 1, eventNum: 2);
        LoadSlot(0);
        Idle(15);
        Rigidbody2D fh = DroppingFH();
        Assert.Equal(GameInfo.CTgt.FH, GameInfo.ControlTgt);
        Assert.True(fh.velocity.y < 0f);
        float x = fh.transform.position.x;
        Hold(KeyCode.RightArrow, 30);
        Assert.True(fh.transform.position.x > x + 1f);
        Hold(KeyCode.X, 20);
        Assert.InRange(fh.transform.rotation.eulerAngles.z, 50f, 70f);
        Hold(KeyCode.DownArrow, 60);
        Assert.True(GameInfo.FlagSetFH);
        Assert.Contains("sound: seFHCtrlOff", Log.ToString());
        Idle(40);
        Assert.NotSame(fh, DroppingFH());

        Press(KeyCode.V, 15);
        Assert.Equal(GameInfo.CTgt.Char, GameInfo.ControlTgt);
        float y = Heroine().transform.position.y;
        Press(KeyCode.C, 15);
        Assert.True(Heroine().transform.position.y > y + 0.5f);
        Assert.Contains("sound: seJump01", Log.ToString());
    }

    [Fact]
    public void CoinAndGoalLeadToTheNextAreaAndTheProgressIsSaved()
    {
        WriteSlot(0, 1, 0, 1, eventNum: 2);
        LoadSlot(0);
        Hold(KeyCode.LeftArrow, 60);
        Assert.Contains("sound: seGetCoin", Log.ToString());
        Hold(KeyCode.RightArrow, 260);
        Idle(60);
        Assert.Equal(1, GameInfo.AreaNum);
        string[] save = File.ReadAllLines(SlotPath(0));
        Assert.StartsWith("0,0,1,1,1,1,", save[2]);
        Assert.StartsWith("0,1,0,", save[3]);
    }
}
