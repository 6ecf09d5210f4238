/*
 * Play-through tests for the game scene. Most seed a save slot with WriteSlot, load it through the
 * title's slot menu, then drive the game frame by frame with held or pressed keys. They check
 * GameInfo, Option and SysData statics, shown UI texts, transforms and the runner's log of sounds,
 * music, scenes and portraits. Slot arguments are stage, area and newest stage, so WriteSlot(0, 1,
 * 2, 1) opens Stage1 at its third area. The save's system line follows that field order after a
 * leading 0: character, mode, stage, area, newest stage.
 */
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
        // V on the empty first slot opens the new-game setup; two Downs reach its last row and V
        // starts with character 0 and mode 1.
        OpenSlots();
        Press(KeyCode.V);
        Press(KeyCode.DownArrow, KeyCode.DownArrow);
        Press(KeyCode.V);
        Assert.True(File.Exists(SlotPath(0)));
        // The third save line reads as character 0, mode 1, Stage1, area 0, newest stage 1, and it
        // is already written before the scene change is awaited.
        Assert.StartsWith("0,0,1,1,0,1,", File.ReadAllLines(SlotPath(0))[2]);
        WaitGameScene();
        // The loading text must show 00% and then a later tens value before the scene switch is
        // logged; [\s\S] lets the match cross log lines.
        Assert.Matches(@"LoadingText: Now Loading\.\.\. 00%[\s\S]*LoadingText: Now Loading\.\.\. [1-9]0%[\s\S]*scene: GameScene", Log.ToString());
        Assert.Equal(GameInfo.SNum.Stage1, GameInfo.StageNum);
    }

    [Fact]
    public void HomeBaseSofaChoosesAnUnlockedStageAndGoesThere()
    {
        // Stage 0 is the home base and newest stage 2 unlocks two choices; eventNum 2 is past the
        // home event, which EventRuleTests shows raising the counter from 1 to 2.
        WriteSlot(0, 0, 0, 2, eventNum: 2);
        LoadSlot(0);
        Assert.Equal(GameInfo.SNum.Home, GameInfo.StageNum);
        Assert.Contains("bgm: BugiiBeer", Log.ToString());
        Press(KeyCode.Z);                          // button A rebound to K in the game
        // Down then V opens the options, Up then V wraps to the key-config row, K then Return
        // binds button A to K, and Escape closes the menu.
        Press(KeyCode.DownArrow, KeyCode.V);
        Press(KeyCode.UpArrow, KeyCode.V);
        Press(KeyCode.K, KeyCode.Return);
        Press(KeyCode.Escape);
        Hold(KeyCode.RightArrow, 115);
        Assert.Contains("ソファーにすわる", Shown("MsgL"));
        // Up sits down: the state becomes MoveSelect and the guide names the rebound K as start.
        Press(KeyCode.UpArrow, 30);
        Assert.Equal(GameInfo.States.MoveSelect, GameInfo.State);
        Assert.Contains("開始\u3000\u3000：K", Shown("MsgL"));
        // The balloon opens on the slot's newest stage, 02, and Left steps down to 01.
        Assert.Equal("Stage：02", Shown("HukiText"));
        Press(KeyCode.LeftArrow);
        Assert.Equal("Stage：01", Shown("HukiText"));
        // C is still button B, so it cancels the choice and play resumes.
        Press(KeyCode.C, 20);
        Assert.Null(Shown("HukiText"));
        Assert.Equal(GameInfo.States.Game, GameInfo.State);

        // Sitting again, Right lands on Stage2 and K, now button A, goes there at area 0.
        Press(KeyCode.UpArrow, 30);
        Press(KeyCode.RightArrow);
        Press(KeyCode.K);
        Assert.Equal(GameInfo.SNum.Stage2, GameInfo.StageNum);
        Assert.Equal(0, GameInfo.AreaNum);
    }
}

public class AreaTests : GameTest
{
    /// <summary>
    /// Returns the last child under GameController/FHs with a dynamic Rigidbody2D; the later
    /// NotSame check relies on a set foothold no longer matching.
    /// </summary>
    static Rigidbody2D DroppingFH()
    {
        Transform fhs = GameObject.Find("GameController").transform.Find("FHs");
        return fhs.Cast<Transform>().Select(t => t.GetComponent<Rigidbody2D>())
            .LastOrDefault(b => b != null && b.bodyType == RigidbodyType2D.Dynamic);
    }

    [Fact]
    public void FootholdDropsIsSteeredRotatedAndDroppedThenTheHeroineTakesOver()
    {
        // Stage1 area 2 begins with the foothold under control and falling after 15 frames.
        WriteSlot(0, 1, 2, 1, eventNum: 2);
        LoadSlot(0);
        Idle(15);
        Rigidbody2D fh = DroppingFH();
        Assert.Equal(GameInfo.CTgt.FH, GameInfo.ControlTgt);
        Assert.True(fh.velocity.y < 0f);
        float x = fh.transform.position.x;
        // Right must carry it over one unit, 30 frames of X turn it to 90 degrees, and Down drops
        // it until it is set.
        Hold(KeyCode.RightArrow, 30);
        Assert.True(fh.transform.position.x > x + 1f);
        Hold(KeyCode.X, 30);
        Assert.Equal(90f, fh.transform.rotation.eulerAngles.z, 0);
        Hold(KeyCode.DownArrow, 60);
        Assert.True(GameInfo.FlagSetFH);
        Assert.Contains("sound: seFHCtrlOff", Log.ToString());
        Idle(40);
        Assert.NotSame(fh, DroppingFH());

        // V hands control to the heroine; RuleTests shows it staying on BefChar for several frames
        // first, hence the 15-frame wait.
        Press(KeyCode.V, 15);
        Assert.Equal(GameInfo.CTgt.Char, GameInfo.ControlTgt);

        // upright, the 1.2 x 0.4 foothold holds her about 1.2 above the ground, higher than flat (-2.2)
        Heroine().transform.position = fh.transform.position + new Vector3(0f, 1.5f, 0f);
        Idle(60);
        Assert.InRange(Heroine().transform.position.y, -1.4f, -1.3f);
    }

    [Fact]
    public void CoinAndGoalLeadToTheNextAreaAndTheProgressIsSaved()
    {
        // Walking left takes the coin, then 260 frames of Right reach the goal and area 1 loads.
        WriteSlot(0, 1, 0, 1, eventNum: 2);
        LoadSlot(0);
        Hold(KeyCode.LeftArrow, 60);
        Assert.Contains("sound: seGetCoin", Log.ToString());
        Hold(KeyCode.RightArrow, 260);
        Idle(60);
        Assert.Equal(1, GameInfo.AreaNum);
        // The save now has area 1 and a 1 in Stage1's coin field, so progress is written when the
        // area changes.
        string[] save = File.ReadAllLines(SlotPath(0));
        Assert.StartsWith("0,0,1,1,1,1,", save[2]);
        Assert.StartsWith("0,1,0,", save[3]);

        // 1-2 in the default シープ mode: over the gap with a jump and the air jump to the sheep
        for (int i = 0; i < 120 && Heroine().transform.position.x > 2f; i++)
        {
            Runner.Frame(KeyCode.LeftArrow);
        }
        Runner.Frame(KeyCode.LeftArrow, KeyCode.C);
        Hold(KeyCode.LeftArrow, 15);
        Runner.Frame(KeyCode.LeftArrow, KeyCode.X);
        Hold(KeyCode.LeftArrow, 45);
        Idle(60);
        Assert.Equal(2, GameInfo.AreaNum);
    }
}

public class MissTests : GameTest
{
    [Fact]
    public void FallingToTheRimOrTouchingSpikesIsAMissAndTheAreaStartsAgain()
    {
        // 75 frames of Left walk onto the rim; the miss follows, and after the restart she is back
        // at the area's start, x 4.5.
        WriteSlot(0, 1, 1, 1, eventNum: 2);
        LoadSlot(0);
        Hold(KeyCode.LeftArrow, 75);
        Idle(80);
        Assert.Contains("sound: seMiss", Log.ToString());
        Idle(40);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
        Assert.Equal(1, GameInfo.AreaNum);
        Assert.Equal(4.5f, Heroine().transform.position.x, 1);

        WriteSlot(1, 1, 7, 1, eventNum: 2);
        Engine.LoadScene("TitleScene");
        LoadSlot(1);
        // Split gives one more part than occurrences, so comparing lengths before and after counts
        // exactly one new miss.
        int misses = Log.ToString().Split("sound: seMiss").Length;
        Idle(20);
        // Area 7 needs V to hand control to the heroine before she walks into the spikes.
        Press(KeyCode.V, 15);
        Hold(KeyCode.LeftArrow, 40);
        Idle(10);
        Assert.Equal(misses + 1, Log.ToString().Split("sound: seMiss").Length);
        Idle(60);
        Assert.Equal(7, GameInfo.AreaNum);
        Assert.Equal(4.0f, Heroine().transform.position.x, 1);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void InGameMenuRetriesSetsOptionsGoesHomeAndBackToTheTitle()
    {
        WriteSlot(0, 1, 0, 2, eventNum: 2);
        LoadSlot(0);
        Hold(KeyCode.RightArrow, 30);
        Press(KeyCode.Z);
        Assert.Equal(" －－MENU－－\r\nやりなおし\r\nオプション\r\nきょてんへもどる\r\nタイトルへもどる", Shown("MenuText"));
        Assert.Equal(GameInfo.States.Menu, GameInfo.State);
        // The pause menu stops time by setting the time scale to 0.
        Assert.Equal(0f, Time.timeScale);

        // V on やりなおし restarts the area: the menu closes and she is back at x -4.5.
        Press(KeyCode.V, 60);
        Assert.Null(Shown("MenuText"));
        Assert.Equal(-4.5f, Heroine().transform.position.x, 1);

        // Escape opens the menu as Z does; its options include the mode row only in a game.
        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow, KeyCode.V);
        Assert.Contains("ゲームモード※", Shown("OptionText"));
        // Left turns the default Sheep mode to Goat and raises FlagReInit; two C presses back out
        // to play and clear it.
        Press(KeyCode.LeftArrow);
        Assert.Equal(Option.GameModes.Goat, Option.GameMode);
        Assert.True(CharCtrl.FlagReInit);
        Press(KeyCode.C);
        Press(KeyCode.C);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
        Assert.False(CharCtrl.FlagReInit);

        Press(KeyCode.Z);
        Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.V);
        Idle(60);
        Assert.Equal(GameInfo.SNum.Home, GameInfo.StageNum);

        // At home the menu lacks the home item, so Up from the top reaches タイトルへもどる; the title
        // restores time scale 1.
        Press(KeyCode.Z);
        Assert.DoesNotContain("きょてんへもどる", Shown("MenuText"));
        Press(KeyCode.UpArrow, KeyCode.V);
        Idle(20);
        Assert.Equal("TitleScene", Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }
}

public class StoryTests : GameTest
{
    [Fact]
    public void FirstVisitPlaysTheStageEventWithPortraitsAndKeysGoOn()
    {
        // A fresh game plays the first story event with time stopped, the counter at 1 and Sch01
        // logged as next portrait.
        NewGame();
        Assert.Equal(GameInfo.States.Event, GameInfo.State);
        Assert.Equal(0f, Time.timeScale);
        Assert.StartsWith("気がつくと、さちは再び", Shown("EventText"));
        Assert.Contains("portraits: Sch01 (next)", Log.ToString());
        Assert.Equal(1, SysData.GetFlags(SysData.eFlags.mainScEvNum));

        // The first V keeps the page, the second moves to the next one and adds Sch02.
        Press(KeyCode.V, 20);
        Assert.StartsWith("気がつくと、さちは再び", Shown("EventText"));
        Press(KeyCode.V, 20);
        Assert.StartsWith("ここでは、さくをこえて", Shown("EventText"));
        Assert.Contains("portraits: Sch01, Sch02 (next)", Log.ToString());
        Runner.Frame(KeyCode.V);
        Runner.Frame(KeyCode.C);
        Assert.Equal("さちはくわしいのです。", Shown("EventText"));
        Idle(20);
        // The last V ends the event: text emptied, window image off and no UICharCtrl portrait
        // left.
        Press(KeyCode.V, 20);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
        Assert.Equal("", Shown("EventText"));
        Assert.False(GameObject.Find("EventWindow").GetComponent<Image>().enabled);
        Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<UICharCtrl>() != null);
    }

    [Fact]
    public void BoardsAndTutorialSignsOpenTheMessageWindowsWithTheCurrentKeyNames()
    {
        WriteSlot(0, 1, 0, 1, eventNum: 2);
        LoadSlot(0);
        Idle(10);
        // The left sign names the current keys at once; the right one fills only when 120 frames
        // of Right reach the board.
        Assert.Equal("左右移動：←→\nジャンプ：C\n\u3000\u3000\u3000\u3000：X\nメニュー：Z", Shown("MsgL"));
        Assert.Equal("", Shown("MsgR"));
        Hold(KeyCode.RightArrow, 120);
        Assert.Equal("羊をつかまえよう", Shown("MsgR"));

        // Through menu options into key config, Down selects button B, J rebinds it and Return
        // confirms; the sign then shows J for jump.
        Press(KeyCode.Z);
        Press(KeyCode.DownArrow, KeyCode.V);
        Press(KeyCode.UpArrow, KeyCode.V);
        Press(KeyCode.DownArrow, KeyCode.J, KeyCode.Return);
        Press(KeyCode.Escape);
        Idle(10);
        Assert.Equal("左右移動：←→\nジャンプ：J\n\u3000\u3000\u3000\u3000：X\nメニュー：Z", Shown("MsgL"));
    }
}

public class EndingTests : GameTest
{
    [Fact]
    public void AfterTheLastStageTheEndingShowsCoinsAndAClearsThemSavesAndGoesToTheTitle()
    {
        // Coins 5 for Stage1; SetStateGoal finishes Stage2 area 9 at once so the ending follows.
        WriteSlot(0, 2, 9, 2, eventNum: 3, coins1: 5);
        LoadSlot(0);
        GameInfo.SetStateGoal();
        Idle(200);
        Assert.Equal(GameInfo.SNum.Ending, GameInfo.StageNum);
        Assert.NotNull(GameObject.Find("End_sch01(Clone)"));
        // Stage 999 marks the save as cleared, shown as クリアデータ in TitleTests.
        Assert.StartsWith("0,0,1,999,0,2,", File.ReadAllLines(SlotPath(0))[2]);
        Assert.Equal("タイトル画面にもどる\n\u3000\u3000\u3000\u3000：V", Shown("MsgL"));
        // 5 is binary 101, two bits, so Stage1 shows 02.
        Assert.Contains("Stage1：02\nStage2：00", Shown("MsgR"));

        Press(KeyCode.V, 20);
        Assert.Equal("TitleScene", Engine.SceneName);
        // Back at the title the coins line is reset to zeros.
        Assert.StartsWith("0,0,0,0,", File.ReadAllLines(SlotPath(0))[3]);
    }
}

public class SoundTests : GameTest
{
    [Fact]
    public void StageBgmFadesInLoopsAndGivesWayAndSoundsPlayAtTheOptionVolumes()
    {
        WriteOption("1,0,0,50,100,118,99,120,122,119,115,97,100,14,15,16,17,18,19,20");
        WriteSlot(0, 1, 0, 2, eventNum: 2);
        Boot();
        LoadSlot(0);
        AudioSource bgm = Find<BGMCtrl>().GetComponent<AudioSource>();
        Assert.Equal("Supanite(Clone)", bgm.gameObject.name);
        // The stage track fades in: 0.05 to 0.25 after 60 frames, 0.3 after 160.
        Idle(60);
        Assert.InRange(bgm.volume, 0.05f, 0.25f);
        Idle(100);
        Assert.Equal(0.3f, bgm.volume, 3);
        // Set just before its end, two frames later it has wrapped to between 8 and 9 seconds, not
        // 0.
        bgm.time = 95.99f;
        Idle(2);
        Assert.InRange(bgm.time, 8f, 9f);

        // Going home plays the select sound and starts BugiiBeer; the old track fades below 0.3
        // and is destroyed, which Unity's null comparison detects.
        Press(KeyCode.Z);
        Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.V);
        Assert.Contains("sound: seSelect (volume 0.80)", Log.ToString());
        Idle(60);
        Assert.Contains("bgm: BugiiBeer (volume 0.50)", Log.ToString());
        Assert.True(bgm != null && bgm.volume < 0.3f);
        Idle(90);
        Assert.True(bgm == null);
    }
}

public class CameraTests : GameTest
{
    [Fact]
    public void CameraZoomsOnTheHeroineFollowsHerMovesTheBackgroundsAndShakesOnAMiss()
    {
        WriteSlot(0, 1, 2, 1, eventNum: 2);
        LoadSlot(0);
        Idle(20);
        Camera cam = Camera.main;
        Press(KeyCode.V, 20);
        Assert.Equal(CmrCtrl.SIZE_EVENT, cam.orthographicSize);
        Assert.Equal(new Vector2(-3.1f, -1.95f), (Vector2)cam.transform.position);
        // The camera tracks her x; BackB moves at half of it, BackC with it.
        Hold(KeyCode.RightArrow, 60);
        float x = Heroine().transform.position.x;
        Assert.True(x > -3f);
        Assert.Equal(x, cam.transform.position.x, 2);
        BackCtrl back = Find<BackCtrl>();
        Assert.Equal(x * 0.5f, back.BackB.transform.position.x, 2);
        Assert.Equal(x, back.BackC.transform.position.x, 2);
        Assert.Equal(0.75f, back.BackB.transform.localScale.x, 2);

        Press(KeyCode.V, 20);
        Assert.Equal(CmrCtrl.SIZE_DEFAULT, cam.orthographicSize);
        Assert.Equal(Vector2.zero, (Vector2)cam.transform.position);
        // Retry from the menu moves the camera off the origin within two frames.
        Press(KeyCode.Z);
        Runner.Frame(KeyCode.V);
        Runner.Frame();
        Runner.Frame();
        Assert.NotEqual(Vector2.zero, (Vector2)cam.transform.position);
    }
}

public class HeroineTests : GameTest
{
    static float VelocityY()
    {
        return Heroine().GetComponent<Rigidbody2D>().velocity.y;
    }

    [Fact]
    public void SachiJumpsOnBAndCWithOneAirJumpAndKyohaThrowsHerNetWithC()
    {
        WriteSlot(0, 1, 0, 1, eventNum: 2);
        WriteSlot(1, 1, 0, 1, character: 1, eventNum: 2);
        LoadSlot(0);
        Idle(20);
        // C jumps and X in the air sets upward speed 5; a later C adds no third jump, so the speed
        // stays under 4.
        Press(KeyCode.C, 15);
        Assert.True(VelocityY() > 0f);
        Runner.Frame(KeyCode.X);
        Assert.Equal(5f, VelocityY(), 1);
        Idle(10);
        Runner.Frame(KeyCode.C);
        Assert.True(VelocityY() < 4f);

        Engine.LoadScene("TitleScene");
        LoadSlot(1);
        Idle(20);
        // Kyoha's X throws the net rightwards; a second X plays the swing sound but leaves one
        // net, gone after 30 frames.
        Runner.Frame(KeyCode.X);
        GameObject net = GameObject.Find("ngam(Clone)");
        Assert.True(net.GetComponent<Rigidbody2D>().velocity.x > 0f);
        Runner.Frame(KeyCode.X);
        Assert.Contains("sound: seSwing01", Log.ToString());
        Assert.Single(Engine.Objects, go => go.name == "ngam(Clone)");
        Idle(30);
        Assert.True(net == null);
        Press(KeyCode.C, 15);
        Assert.True(VelocityY() > 0f);
        Runner.Frame(KeyCode.C);
        Assert.True(VelocityY() < 4f);
    }
}
