// The enemies and gimmicks of stages 1 and 2, played with keys through the real scripts.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// The first active clone of a prefab by name, or null when none is active; the order of
    /// Engine.Objects decides which one comes first.
    /// </summary>
    static GameObject Clone(string name)
    {
        return Clones(name).FirstOrDefault();
    }

    /// <summary>
    /// Matches only objects named the prefab name plus "(Clone)" that are active in the hierarchy,
    /// so an inactive copy or one under an inactive parent is left out.
    /// </summary>
    static GameObject[] Clones(string name)
    {
        return Engine.Objects.Where(g => g.name == name + "(Clone)" && g.activeInHierarchy).ToArray();
    }

    static Vector3 Pos(GameObject go)
    {
        return go.transform.position;
    }

    /// <summary>
    /// Moves the heroine straight to a world point at z 0, without walking; the tests use it to set
    /// her beside an enemy or gimmick.
    /// </summary>
    static void Put(float x, float y)
    {
        Heroine().transform.position = new Vector3(x, y, 0f);
    }

    /// <summary>
    /// Puts the heroine at an offset from an object's position: with mau at (5, 0), Near(mau, 0.4f,
    /// 1f) puts her at (5.4, 1), just above it.
    /// </summary>
    static void Near(GameObject go, float dx, float dy)
    {
        Put(Pos(go).x + dx, Pos(go).y + dy);
    }

    /// <summary>
    /// Checks done before each frame and stops early once it holds, then fails unless it holds; a
    /// condition already true runs no frame at all.
    /// </summary>
    static void Wait(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Runner.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Counts log lines holding "sound: " plus the name plus a space; the trailing space keeps
    /// "seDmg" from also counting "seDmg01" lines. The count covers the whole log of the test, not
    /// just the latest frames.
    /// </summary>
    int Heard(string sound)
    {
        return Log.ToString().Split('\n').Count(l => l.Contains("sound: " + sound + " "));
    }

    /// <summary>An area started from a save slot (its story event already seen), in Goat mode unless told.</summary>
    void Play(int stage, int area, int mode = 0)
    {
        // Writes slot 0 for this stage and area, loads it, then idles 15 frames before the test
        // looks up the area's clones.
        WriteSlot(0, stage, area, stage, 0, mode, stage == 1 ? 2 : 3);
        LoadSlot(0);
        Idle(15);
    }

    [Fact]
    public void KurioneFleesTiltedFromTheHeroineThenStopsUpright()
    {
        Play(1, 0);
        GameObject kur = Clone("kurione01");
        Put(-0.8f, -2.55f);
        Press(KeyCode.C, 25);
        // Precision 1 compares after rounding to one decimal: mid-flight the tilt must read 45,
        // and after 110 idle frames -3.14 would still pass for x while -3.16 rounds to -3.2 and
        // would fail.
        Assert.Equal(45f, kur.transform.rotation.eulerAngles.z, 1);
        Assert.True(Pos(kur).x < -1.3f);
        Idle(110);
        Assert.Equal(0f, kur.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(-3.1f, Pos(kur).x, 1);
    }

    [Fact]
    public void KmrFacesTheHeroineAndBouncesHerEveryEighthBounceHigh()
    {
        Play(1, 3);
        GameObject kmr = Clone("kmr01");
        // Mirrored at the start by localScale.x -1; with her put at x 4.3 it must have turned to 1
        // by the end.
        Assert.Equal(-1f, kmr.transform.localScale.x);
        Put(4.3f, -1.5f);
        float low = -9f, high = -9f;
        for (int i = 0; i < 400; i++)
        {
            Runner.Frame();
            float y = Pos(Heroine()).y;
            // Peaks are kept apart by frame: before frame 330 every bounce must top out between
            // -1.2 and -0.9, from frame 330 on one must pass 1.
            if (i < 330) low = Math.Max(low, y); else high = Math.Max(high, y);
        }
        Assert.InRange(low, -1.2f, -0.9f);
        Assert.True(high > 1f);
        // Eight bounce sounds in the 400 frames, counted from the start of the test.
        Assert.Equal(8, Heard("sePuni01"));
        Assert.Equal(1f, kmr.transform.localScale.x);
    }

    [Fact]
    public void FootholdOnTheSwitchLiftsTheCageOffTheKarihuraAndTheSheep()
    {
        Play(1, 6);
        GameObject cage = Clone("OriSw01").transform.Find("Ori").gameObject;
        Animator kari = Clone("karihura01").GetComponent<Animator>();
        Hold(KeyCode.LeftArrow, 36);              // the foothold steered over the switch and dropped
        Hold(KeyCode.DownArrow, 45);
        Press(KeyCode.V, 30);
        // The cage, the child "Ori" of the switch clone, counts as lifted once its y is above
        // -1.2.
        Assert.True(Pos(cage).y > -1.2f);
        Put(-0.5f, -2.55f);
        Hold(KeyCode.RightArrow, 25);
        // GetBool is false for a parameter never set, so this passes only if the karihura's script
        // set NearFlag on as she walked by; 40 frames further right it must be off again.
        Assert.True(kari.GetBool(AnmTrg.NearFlag));
        Hold(KeyCode.RightArrow, 40);
        Assert.False(kari.GetBool(AnmTrg.NearFlag));
        Hold(KeyCode.RightArrow, 30);
        // Walking on to the right must move the area number to 7 within 60 frames.
        Wait(() => GameInfo.AreaNum == 7, 60);
    }

    [Fact]
    public void EgtWarpsTheHeroineOverTheSpikesToItsMark()
    {
        Play(1, 8);
        Press(KeyCode.V, 15);
        Hold(KeyCode.LeftArrow, 18);
        Idle(30);
        Assert.Equal(1, Heard("seWarp"));
        Assert.StartsWith("エスケープゴート", Shown("MsgR"));
        // Precision 0 rounds both x values to whole numbers, so she must land within about half a
        // unit of the egt01X mark, e.g. 1.6 and 2.4 both round to 2.
        Assert.Equal(Pos(Clone("egt01X")).x, Pos(Heroine()).x, 0);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
    }

    [Fact]
    public void RoundTripStepCarriesTheHeroineBackAndForth()
    {
        Play(1, 9);
        Press(KeyCode.V, 3);
        // Of the stepMvStg01_01 clones it takes the first one below y -1 and sets her just above
        // it.
        GameObject step = Clones("stepMvStg01_01").First(s => Pos(s).y < -1f);
        Put(Pos(step).x, -0.9f);
        Idle(50);
        // Riding works by parenting: after 50 frames the step's transform must be her parent, and
        // 60 frames later she has moved left with it by more than 0.2 and stays within 0.05 of its
        // x.
        Assert.Same(step.transform, Heroine().transform.parent);
        float x = Pos(Heroine()).x;
        Idle(60);
        Assert.True(Pos(Heroine()).x < x - 0.2f);
        Assert.True(Mathf.Abs(Pos(step).x - Pos(Heroine()).x) < 0.05f);
        Press(KeyCode.C, 10);
        // Pressing C hands her back to the "Players" object as parent.
        Assert.Equal("Players", Heroine().transform.parent.name);
    }

    [Fact]
    public void MauTakesThreeStompsBetweenDivesAndItsSheepClearsTheStage()
    {
        Play(1, 9);
        Assert.Contains("bgm: MiracleMAXDaekness", Log.ToString());
        Press(KeyCode.V, 3);
        GameObject mau = Clone("mau"), atk = mau.transform.Find("AtkEfc").gameObject;
        Wait(() => Pos(mau).x < 5.5f, 300);
        Near(mau, 0.4f, 1f);
        Wait(() => Time.timeScale == 0f, 30);     // the stomp stops the world a moment
        GameObject dnf = Clone("efcDnf");
        // The efcDnf clone made by the stomp has 12 children; 30 frames on time runs at 1 again,
        // mau is back at y 0 and the first child lies more than 0.5 from the centre, counting x
        // and y distance together.
        Assert.Equal(12, dnf.transform.childCount);
        Idle(30);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Pos(mau).y);
        Assert.True(Math.Abs(dnf.transform.GetChild(0).localPosition.x) + Math.Abs(dnf.transform.GetChild(0).localPosition.y) > 0.5f);
        Idle(40);
        // Uses == rather than Assert.Null so that a destroyed object, which UnityEngine.Object
        // counts as equal to null, passes; the effect must be gone within 40 more frames.
        Assert.True(dnf == null);

        Near(mau, 0f, 1.6f);                      // right above it: it dives, a stomp then only bounces
        Wait(() => atk.activeSelf, 90);
        Wait(() => Pos(mau).y < -1.5f, 60);
        Wait(() => Pos(mau).y == 2f, 300);
        // By now exactly two seDmg01 sounds and at least one seHitJump must be in the log.
        Assert.Equal(2, Heard("seDmg01"));
        Assert.True(Heard("seHitJump") > 0);

        Idle(20);
        Near(mau, 0.4f, 1f);
        // The third stomp must bring out a Sheep clone; then the ClrCtrl's goImageClr01 is enabled
        // and the game goes back to Home.
        Wait(() => Clone("Sheep") != null, 30);
        Wait(() => Find<ClrCtrl>() != null && Find<ClrCtrl>().goImageClr01.enabled, 100);
        Wait(() => GameInfo.StageNum == GameInfo.SNum.Home, 200);
        // [\s\S]* lets the pattern span lines, so this only checks that the three log entries come
        // in this order.
        Assert.Matches(@"bgm: MiracleMAXDaekness[\s\S]*bgm: Supanite[\s\S]*sound: seClearStage", Log.ToString());
        Assert.Equal(1, Heard("seClearStage"));
        // The clear is saved: NewStage becomes 2 and the third line of slot 0's file starts with
        // these six fields.
        Assert.Equal(2, SysData.ThisData.NewStage);
        Assert.StartsWith("0,0,0,0,0,2,", File.ReadAllLines(SlotPath(0))[2]);
    }

    [Fact]
    public void BalloonsPopOnATouchAndOnTheCannonShot()
    {
        Play(2, 0);
        // At the area's start the czh01 cannon clone is a child of the heroine.
        Assert.Same(Heroine().transform, Clone("czh01").transform.parent);
        Put(-4.8f, -2.55f);
        Press(KeyCode.C, 40);
        // Objects named from bln01 are counted whatever their state: four remain after the touch
        // at x -4.8, three after the cannon shot from x -1.2, with bln01_B gone.
        Assert.Equal(4, Engine.Objects.Count(g => g.name.StartsWith("bln01")));
        Put(-1.2f, -2.55f);
        Press(KeyCode.V, 15);
        Press(KeyCode.UpArrow, 35);
        Assert.Equal(3, Engine.Objects.Count(g => g.name.StartsWith("bln01")));
        Assert.Null(Clone("bln01_B"));
        // Sound counts in the order seBlnDmg, seShotCzh, seHit: two, one and one.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { Heard("seBlnDmg"), Heard("seShotCzh"), Heard("seHit") });
        Idle(10);
        // Ten frames on, no active czh01Efc clone is left.
        Assert.Null(Clone("czh01Efc"));
    }

    [Fact]
    public void TwoCannonShotsDownTheSheepUfoAndFreeItsSheep()
    {
        Play(2, 1);
        GameObject ufo = Clone("ufo02");
        Put(3f, -2.55f);
        Press(KeyCode.UpArrow, 12);
        // The first shot leaves the ufo standing; the second destroys it, so == null holds through
        // UnityEngine.Object's equality.
        Assert.True(ufo != null);
        Press(KeyCode.UpArrow, 12);
        Assert.True(ufo == null);
        GameObject sheep = Clone("SheepUfo");
        // The freed sheep must sit at y -1.47, compared to two decimals.
        Assert.Equal(-1.47f, Pos(sheep).y, 2);
        Press(KeyCode.V, 15);
        Press(KeyCode.C);
        // After V then C the sheep's object must turn inactive within 30 frames, and the area must
        // then become 2.
        Wait(() => !sheep.activeSelf, 30);
        Wait(() => GameInfo.AreaNum == 2, 60);
    }

    [Fact]
    public void KeyFollowsTheHeroineAndOpensTheCageOfTheSheep()
    {
        Play(2, 3);
        Press(KeyCode.V, 15);
        GameObject key = Clone("key01"), cage = Clone("oriK");
        Hold(KeyCode.LeftArrow, 40);              // without the key the cage stops her
        Assert.True(cage != null);
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
        Put(4.5f, 1f);
        // Two frames after she is put by the key at (4.5, 1), the key must have her transform as
        // its parent.
        Idle(2);
        Assert.Same(Heroine().transform, key.transform.parent);
        Put(-3.5f, -2.55f);
        Hold(KeyCode.LeftArrow, 25);
        // Walking into the cage from x -3.5 with the key must destroy both key and cage and play
        // seKeyOpen once.
        Assert.True(key == null && cage == null);
        Assert.Equal(1, Heard("seKeyOpen"));
        Wait(() => GameInfo.AreaNum == 4, 60);
    }

    [Fact]
    public void OkmLeapsAtTheHeroineAndFallsToThreeStomps()
    {
        Play(2, 4);
        GameObject okm = Clone("okm01");
        Put(1.8f, -2.55f);                        // next to it: it turns, crouches and bites as it leaps
        Wait(() => Clone("efcOkmAtk") != null, 120);
        // When its attack effect appears the okm faces left, with localScale.x -1; the state then
        // goes through Goal and back to Game.
        Assert.Equal(-1f, okm.transform.localScale.x);
        Wait(() => GameInfo.State == GameInfo.States.Goal, 90);
        Wait(() => GameInfo.State == GameInfo.States.Game, 90);
        // Looked up again after the state cycle, then stomped from just above up to five times;
        // exactly three more seHitJump sounds than the baseline taken here must be heard, as Heard
        // counts the whole log.
        okm = Clone("okm01");
        int stomps = Heard("seHitJump");
        for (int i = 0; i < 5 && okm != null; i++)
        {
            Near(okm, 0.1f, 1f);
            Idle(30);
        }
        Assert.True(okm == null);
        Assert.Equal(stomps + 3, Heard("seHitJump"));
        Assert.NotNull(Clone("efcDnf"));
    }

    [Fact]
    public void DivingUfoIsALiftUpToTheHighSheep()
    {
        Play(2, 7, 1);                            // normal mode: too high without the lift
        Press(KeyCode.V, 15);
        // Of the ufo03 clones it picks the one at x exactly -3.
        GameObject ufo = Clones("ufo03").First(u => Pos(u).x == -3f);
        Put(-3f, -2.55f);                         // under it: it dives, she steps aside and hops on
        Idle(10);
        Put(-3.65f, -2.55f);
        Wait(() => Pos(ufo).y <= -2.15f, 90);
        // One frame with C and Right held together, then Right alone, so she lands on the ufo.
        Runner.Frame(KeyCode.C, KeyCode.RightArrow);
        Hold(KeyCode.RightArrow, 24);
        Idle(15);
        Assert.Same(ufo.transform, Heroine().transform.parent);
        // Carried on it, she must be above 1.7 by the time it reaches y 1.5.
        Wait(() => Pos(ufo).y >= 1.5f, 330);
        Assert.True(Pos(Heroine()).y > 1.7f);
        Runner.Frame(KeyCode.C, KeyCode.LeftArrow);
        Hold(KeyCode.LeftArrow, 25);
        Wait(() => GameInfo.AreaNum == 8, 60);
    }

    [Fact]
    public void UfoSquadronShotFromUnderTheBlocksOpensTheGoal()
    {
        Play(2, 8);
        GameObject goal = Clone("goal01g").transform.GetChild(0).gameObject;
        // The lowest beam by y must have moved down within two frames.
        GameObject beam = Clones("efcUfoAtk01").OrderBy(b => Pos(b).y).First();
        float y = Pos(beam).y;
        Idle(2);
        Assert.True(Pos(beam).y < y);
        for (int i = 0; i < 1500 && Engine.Objects.Any(g => g.name.StartsWith("ufo0")); i++)
        {
            GameObject[] ufos = Engine.Objects.Where(g => g.name.StartsWith("ufo0")).ToArray();
            // under the × blocks the beams can't reach her, her shots go through
            float x = new[] { 0f, -4f, 4f }.OrderBy(b => ufos.Min(u => Mathf.Abs(Pos(u).x - b))).First();
            // x is the block column, 0, -4 or 4, closest to any remaining ufo: with ufos at 3.2
            // and -1 the nearest distances are 1, 3 and 0.8, so she goes to 4; she is moved only
            // when not already there.
            if (Pos(Heroine()).x != x) Put(x, -2.55f);
            // Up is held only on every other frame, so each press is a fresh key-down;
            // KeyCode.None adds no held key, since code 0 is skipped.
            Runner.Frame(i % 2 == 0 ? KeyCode.UpArrow : KeyCode.None);
            // The goal must stay hidden while any ufo0 object is left; after the last one it must
            // show within 40 frames, and from (0, 3.2) she must reach area 9.
            Assert.False(goal.activeSelf);
        }
        Assert.Equal(GameInfo.States.Game, GameInfo.State);
        Wait(() => goal.activeSelf, 40);
        Put(0f, 3.2f);
        Wait(() => GameInfo.AreaNum == 9, 90);
    }

    [Fact]
    public void MothershipLosesTwoWavesOfPodsThenThreeHitsAndGivesTheLastSheep()
    {
        Play(2, 9);
        GameObject bb = Clone("ufoBB"), stars = Clone("goStars01");
        // Live pods are ufoWP clones whose ufoWPCtrl has not set flagDead; the query runs afresh
        // on each call.
        Func<GameObject[]> pods = () => Engine.Objects.Where(g => g.name == "ufoWP(Clone)" && !g.GetComponent<ufoWPCtrl>().flagDead).ToArray();
        // Shoots the first live pod from 1.2 below it, one Up press per turn for at most 60 turns,
        // then parks her at (-6.1, 0.05).
        Action shootPods = () =>
        {
            for (int i = 0; i < 60 && pods().Length > 0; i++)
            {
                Near(pods()[0], 0f, -1.2f);
                Press(KeyCode.UpArrow);
            }
            Put(-6.1f, 0.05f);
        };
        // First wave: six pods within 400 frames, with the mothership at y 1.
        Wait(() => pods().Length == 6, 400);
        Assert.Equal(1f, Pos(bb).y);
        shootPods();
        // Clearing the first wave takes away the bGnd clone and drops the mothership below -2.5;
        // the second wave has four pods.
        Wait(() => Clone("bGnd") == null, 500);
        Assert.True(Pos(bb).y < -2.5f);
        Wait(() => pods().Length == 4, 400);
        // Snapshot taken so that 30 frames later the mothership can be shown tilted over 5° yet
        // unmoved, while the pod has travelled more than 0.2 and stays upright to two decimals.
        Vector3 pod = Pos(pods()[0]), at = Pos(bb);
        Assert.InRange(Pos(stars).y, 1.2f, 1.25f);
        Assert.True(stars.transform.rotation.eulerAngles.z > 10f);
        Idle(30);
        Assert.True(bb.transform.rotation.eulerAngles.z > 5f);
        Assert.Equal(at, Pos(bb));
        Assert.True(Math.Abs(Pos(pods()[0]).x - pod.x) + Math.Abs(Pos(pods()[0]).y - pod.y) > 0.2f);   // carried round
        Assert.Equal(0f, pods()[0].transform.rotation.eulerAngles.z, 2);
        shootPods();
        // After the second wave the mothership's layer must become NameLyr.Enemy.
        Wait(() => bb.layer == NameLyr.Enemy, 90);
        for (int i = 0; i < 600 && Clone("SheepUfo") == null; i++)   // then the mothership itself, bobbing and spinning
        {
            // She is set under it to shoot only while it is above -1.5 and no czh01Efc shot is
            // out, and after that frame she is put back at (-6.1, 0.05).
            bool under = Pos(bb).y > -1.5f && Clone("czh01Efc") == null;
            if (under) Near(bb, 0f, -1.5f);
            Runner.Frame(under ? KeyCode.UpArrow : KeyCode.None);
            if (under) Put(-6.1f, 0.05f);
        }
        // The freed SheepUfo sits exactly at (0, -1.2, 0), and six seDmg sounds are heard; the
        // trailing space in Heard keeps seDmg01 lines out of that count.
        Assert.Equal(new Vector3(0f, -1.2f, 0f), Pos(Clone("SheepUfo")));
        Assert.Equal(6, Heard("seDmg"));
        Put(0f, -0.7f);
        // From (0, -0.7) the stage must change to Ending within 150 frames.
        Wait(() => GameInfo.StageNum == GameInfo.SNum.Ending, 150);
    }
}
