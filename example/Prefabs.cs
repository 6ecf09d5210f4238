// Unity's part: the game's prefabs, a row each (name, tag, layer, place, collider, body, scripts and their
// inspector fields), with blank placeholder art. Sizes are in the game's own units (World: a map is 12.8
// wide, the ground's top is at POS_BTM_Y = -2.85).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Registry and factory for every prefab. Create fills All in a fixed order, and later builders
/// look up earlier prefabs by name through Get to wire them into inspector fields. A prefab must
/// therefore be built before any builder that fetches it.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Keyed by GameObject name. Because it is assigned through the indexer, a second prefab with
    /// the same name replaces the first entry instead of failing.
    /// </summary>
    public static readonly Dictionary<string, GameObject> All = new Dictionary<string, GameObject>();

    public static GameObject Get(string name)
    {
        // Uses the dictionary indexer, so asking for a name that is not registered yet throws
        // KeyNotFoundException instead of returning null.
        return All[name];
    }

    /// <summary>The heroines' gravity: a jump of 5 then rises about 1.3, an air jump as much again.</summary>
    public static readonly float GRAVITY_CHAR = 1f;

    /// <summary>
    /// Registers the object under its current name and hands the same object back, so it can be
    /// used inline as Add(Prefab(...)).
    /// </summary>
    static GameObject Add(GameObject go)
    {
        All[go.name] = go;
        return go;
    }

    /// <summary>A prefab that StageProc places: it carries ObjData.</summary>
    static GameObject MapObj(string name, string tag = "Untagged", string layer = "Default", float x = 0f, float y = 0f)
    {
        // Builds, registers, then adds ObjData. Prefabs made with Add(Prefab(...)) instead, such
        // as backgrounds, effects and ufoWP, get no ObjData.
        GameObject go = Add(Prefab(name, tag, layer, x, y));
        Build.Add<ObjData>(go);
        return go;
    }

    static GameObject Step(string name, float w, float h, float x = 0f, float y = 0f)
    {
        // A solid (non-trigger) box on the ground layer, tagged step. Callers may retag it
        // afterwards, as the moving steps do.
        GameObject go = MapObj(name, NameTag.step, NameLyr.StrGround, x, y);
        Box(go, w, h);
        return go;
    }

    static GameObject Msg(string name, float w, float h, float x, float y,
        InfoMsg.eMsgNameStg00 m0, InfoMsg.eMsgNameStg01 m1, InfoMsg.eMsgNameStg02 m2)
    {
        // The trigger box plus ObjMsgCtrl in StageEnum mode takes one message per stage. A literal
        // 0 converts to any enum, so callers pass 0 for the stages they leave at the enum's zero
        // value.
        GameObject go = MapObj(name, "Untagged", NameLyr.StrDefault, x, y);
        Box(go, w, h, true);
        Build.Add<ObjMsgCtrl>(go, c => { c.typeSet = ObjMsgCtrl.eTypeSet.StageEnum; c.numENStg00 = m0; c.numENStg01 = m1; c.numENStg02 = m2; });
        return go;
    }

    static GameObject FH(string name, float w, float h)
    {
        // A solid box and a Rigidbody2D from Body, which keeps the Dynamic default, with gravity
        // scale 0. ObjSptStepMove and FHCtrl go on the same object.
        GameObject go = MapObj(name, NameTag.FH, NameLyr.StrFH);
        Box(go, w, h);
        Body(go, 0f);
        Build.Add<ObjSptStepMove>(go);
        Build.Add<FHCtrl>(go);
        return go;
    }

    static GameObject Back(string name, bool ground)
    {
        // BackCtrl gets the two art children BackB and BackC. The root also has its own art from
        // Prefab.
        GameObject go = Add(Prefab(name, "Untagged", NameLyr.StrPicture));
        GameObject b = Child(go, "BackB");
        GameObject c = Child(go, "BackC");
        Art(b);
        Art(c);
        Build.Add<BackCtrl>(go, bc => { bc.BackB = b; bc.BackC = c; });
        if (ground)
        {
            // A centre at POS_BTM_Y - 1.35 with height 2.7 puts the top edge exactly on POS_BTM_Y:
            // -2.85 - 1.35 + 1.35 = -2.85. The width is two maps, 25.6.
            GameObject g = Child(go, "Ground", 0f, World.POS_BTM_Y - 1.35f, NameTag.step, NameLyr.StrGround);
            Box(g, World.SIZE_1MAP * 2, 2.7f);
        }
        return go;
    }

    static GameObject Sheep(string name, float x = 0f, float y = 0f)
    {
        // Goal tag with a 0.6 square trigger driving GoalProc, plus ObjOnStepMove. goal01, goal02,
        // Sheep and SheepUfo all share this recipe.
        GameObject go = MapObj(name, NameTag.goal, "Default", x, y);
        Box(go, 0.6f, 0.6f, true);
        Build.Add<GoalProc>(go);
        Build.Add<ObjOnStepMove>(go);
        return go;
    }

    static GameObject Efc(string name, ObjEfc.eKind kind, float w, float h, float power = 0f)
    {
        // Reads Get("seHit"), so this helper only works after CreateSounds has run. The effect's
        // Name is set to the prefab name itself.
        GameObject go = Add(Prefab(name, NameTag.Efc, NameLyr.StrEffect));
        Box(go, w, h, true);
        Build.Add<ObjEfc>(go, e => { e.Kind = kind; e.Name = name; e.Power = power; e.goHitSE = Get("seHit"); });
        return go;
    }

    static GameObject SEp(string name, float timePlay = 0.5f)
    {
        // Registers the sound prefab from Build.SE so that later builders can fetch it by name.
        return Add(SE(name, timePlay));
    }

    static GameObject Pic(string name, float x = 0f, float y = 0f)
    {
        // A picture-layer map object with art and ObjData but no collider.
        return MapObj(name, "Untagged", NameLyr.StrPicture, x, y);
    }

    /// <summary>Every prefab of both scenes.</summary>
    public static void Create()
    {
        // Clearing first drops entries left from an earlier run. The calls below follow dependency
        // order: sounds come before UI and effects, which fetch se prefabs, and effects such as
        // efcDnf and ClrRing come before the stages that fetch them.
        All.Clear();
        CreateSounds();
        CreateEffects();
        CreateUI();
        CreateChars();
        CreateStage00();
        CreateStage01();
        CreateStage02();
    }

    static void CreateSounds()
    {
        // Twenty-one sound prefabs with the default play time of 0.5; only seClearStage below is
        // given 1.5.
        foreach (string se in new[] { "seSelect", "seOpen", "seClose", "seSample",
            "seJump01", "seJump02", "seSwing01", "seChangeCHFH", "seFHCtrlOff", "seGetSheep", "seMiss",
            "seGetCoin", "seWarp", "seHitJump", "seDmg01", "seDmg", "sePuni01", "seShotCzh", "seKeyOpen",
            "seBlnDmg", "seHit" })
        {
            SEp(se);
        }
        SEp("seClearStage", 1.5f);

        foreach (string bgm in new[] { "BugiiBeer", "Supanite", "Bye_bye_Cherry_Blossom_Road", "MiracleMAXDaekness" })
        {
            // The four BGM prefabs get a quieter volume of 0.6 and no play on awake. All four
            // share the same BGMCtrl start and loop points, 8 to 96.
            GameObject go = Add(Engine.CreatePrefab(bgm));
            Build.Add<AudioSource>(go, a => { a.volume = 0.6f; a.playOnAwake = false; });
            Build.Add<BGMCtrl>(go, b => { b.timeBgmStart = 0f; b.timeRoopStart = 8f; b.timeRoopEnd = 96f; });
        }
    }

    static void CreateEffects()
    {
        // The star is built first because efcDnf's EfcDnfProc holds it in efcDnfStar.
        GameObject star = Add(Prefab("efcDnfStar", "Untagged", NameLyr.StrEffect));
        Build.Add<EfcDnfStarCtrl>(star);
        GameObject dnf = Add(Engine.CreatePrefab("efcDnf"));
        Build.Add<EfcDnfProc>(dnf, e => e.efcDnfStar = star);

        foreach (string ring in new[] { "ClrRing", "MissRing" })
        {
            // Both rings are Time-kind ObjSelfDest with TimeDest 0.5. ClrRing is later handed to
            // the coins.
            GameObject go = Add(Prefab(ring, "Untagged", NameLyr.StrEffect));
            Build.Add<ObjSelfDest>(go, s => { s.Kind = ObjSelfDest.eKind.Time; s.TimeDest = 0.5f; });
        }
    }

    static void CreateUI()
    {
        GameObject yn = Add(Engine.CreatePrefab("SelectYN"));
        // Needs seSelect, seOpen and seClose, which CreateSounds registered.
        Build.Add<SeCtrlForUIProc>(yn, s => { s.seSelect = Get("seSelect"); s.seOpen = Get("seOpen"); s.seClose = Get("seClose"); });
        // The frame child gets a bare Image and is passed to SelectYNCtrl. The text child is a
        // UI-layer Text under the same root.
        GameObject flame = Child(yn, "SelectYNFlame");
        flame.AddComponent<Image>();
        Build.Add<SelectYNCtrl>(yn, s => s.selectYN_flame = flame);
        UIText("SelectYNText", yn.transform, "はい\u3000\u3000いいえ");

        // UI-layer prefabs built through Prefab, so each gets a SpriteRenderer and an Animator.
        // The digits Num0 to Num9 and NextCInf must exist before ImgNext fetches them.
        foreach (string cs in new[] { "CS_sch", "CS_kha", "End_sch01", "End_kha01", "Fog", "DropFHIcon", "NextCInf",
            "Num0", "Num1", "Num2", "Num3", "Num4", "Num5", "Num6", "Num7", "Num8", "Num9" })
        {
            Add(Prefab(cs, "Untagged", NameLyr.StrUI));
        }

        GameObject next = Add(Engine.CreatePrefab("ImgNext"));
        Build.Add<NextCtrl>(next, n =>
        {
            n.goNextCInf = Get("NextCInf");
            n.goNum0 = Get("Num0"); n.goNum1 = Get("Num1"); n.goNum2 = Get("Num2"); n.goNum3 = Get("Num3"); n.goNum4 = Get("Num4");
            n.goNum5 = Get("Num5"); n.goNum6 = Get("Num6"); n.goNum7 = Get("Num7"); n.goNum8 = Get("Num8"); n.goNum9 = Get("Num9");
        });

        // EndingProc gets the two ending pictures that the loop above registered.
        GameObject ending = Add(Engine.CreatePrefab("ObjEnding"));
        Build.Add<EndingProc>(ending, e => { e.End_sch01 = Get("End_sch01"); e.End_kha01 = Get("End_kha01"); });

        // イベントの立ち絵：キャラ毎に表情4つ
        foreach (string ch in new[] { "Sch", "Kha", "Non" })
        {
            // For each character, four face prefabs are named ch + "0" + (i + 1); Kha, for
            // example, gives Kha01 to Kha04. Each is a UI-layer Image with UICharCtrl and no
            // sprite renderer, and faces[0] to faces[3] go to the matching Ev controller's fields
            // 01 to 04.
            var faces = new Image[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject face = Add(Engine.CreatePrefab(ch + "0" + (i + 1)));
                face.layer = LayerMask.NameToLayer(NameLyr.StrUI);
                faces[i] = face.AddComponent<Image>();
                face.AddComponent<UICharCtrl>();
            }
            // "Ev" + ch gives EvSch, EvKha or EvNon, and exactly one of the three ifs below
            // matches on each pass.
            GameObject ev = Add(Engine.CreatePrefab("Ev" + ch));
            if (ch == "Sch") Build.Add<EvSchCtrl>(ev, e => { e.goSch01 = faces[0]; e.goSch02 = faces[1]; e.goSch03 = faces[2]; e.goSch04 = faces[3]; });
            if (ch == "Kha") Build.Add<EvKhaCtrl>(ev, e => { e.goKha01 = faces[0]; e.goKha02 = faces[1]; e.goKha03 = faces[2]; e.goKha04 = faces[3]; });
            if (ch == "Non") Build.Add<EvNonCtrl>(ev, e => { e.goNon01 = faces[0]; e.goNon02 = faces[1]; e.goNon03 = faces[2]; e.goNon04 = faces[3]; });
        }
    }

    static void CreateChars()
    {
        // ngam is built before the heroines because char_kha's CharKha keeps it in goNgam. It is a
        // 0.4 by 0.3 trigger with a zero-gravity body, tagged PLEX.
        GameObject ngam = Add(Prefab("ngam", NameTag.PLEX, NameLyr.StrChar));
        Box(ngam, 0.4f, 0.3f, true);
        Body(ngam, 0f);
        Build.Add<ngamCtrl>(ngam, n => { n.pSpeed = 5f; n.pTime = 0.4f; });

        foreach (string name in new[] { "char_sch", "char_kha" })
        {
            // Each heroine has a solid 0.4 by 0.6 box, so its bottom edge is at local y -0.3. That
            // is where the HitJump trigger and the Sdw child are placed, and both children are
            // also handed to ObjWJmp.
            GameObject go = MapObj(name, NameTag.Player, NameLyr.StrChar);
            Box(go, 0.4f, 0.6f);
            Body(go, GRAVITY_CHAR);
            GameObject hit = Child(go, "HitJump", 0f, -0.3f, NameTag.hitJump);
            Box(hit, 0.3f, 0.1f, true);
            Build.Add<HitJumpProc>(hit);
            GameObject sdw = Child(go, "Sdw", 0f, -0.3f);
            Art(sdw);
            Build.Add<ObjWStdRun>(go, r => { r.existAnmRun = true; r.existAnmStp = true; });
            Build.Add<ObjWJmp>(go, j => { j.goHitJump = hit; j.goSdw = sdw; });
            Build.Add<CharCtrl>(go);
            // Only char_kha gets CharKha; both heroines share every other component.
            if (name == "char_kha")
            {
                Build.Add<CharKha>(go, k => k.goNgam = ngam);
            }
        }
    }

    static void CreateStage00()
    {
        // Built without the ground child; the floor added next sits higher.
        Back("back00_01", false);
        GameObject floor = Get("back00_01");
        // A centre of -3.95 with height 2.7 gives a top edge at -3.95 + 1.35 = -2.6. That is 0.25
        // above the -2.85 line used by the ground of Back(name, true).
        Box(Child(floor, "Floor", 0f, -3.95f, NameTag.step, NameLyr.StrGround), World.SIZE_1MAP * 2, 2.7f);
        Pic("bkKaiga01");
        Pic("bkTable01");
        Pic("bkChair01");

        // The sofa is a 1.6 by 0.8 trigger at (2.0, -2.2). Its Huki child, 1.2 above, carries the
        // UI Text HukiText, which HukiCtrl receives as TextStage, while SfrCtrl receives the Huki
        // object.
        GameObject sfa = MapObj("sfa01", "Untagged", "Default", 2.0f, -2.2f);
        Box(sfa, 1.6f, 0.8f, true);
        GameObject huki = Child(sfa, "Huki", 0f, 1.2f);
        Art(huki);
        Text num = UIText("HukiText", huki.transform);
        Build.Add<HukiCtrl>(huki, h => h.TextStage = num);
        Build.Add<SfrCtrl>(sfa, s => s.goHuki = huki);

        // Message for stage 00 only. ObjAnmLR runs in FacionPL mode, with ObjPLSeek on the same
        // object.
        GameObject non = Msg("nonHm01", 0.8f, 1.0f, 0f, 0f, InfoMsg.eMsgNameStg00.A0_NonHm, 0, 0);
        Build.Add<ObjPLSeek>(non);
        Build.Add<ObjAnmLR>(non, a => a.Mode = ObjAnmLR.eMode.FacionPL);
    }

    static void CreateStage01()
    {
        Back("back01_01", false);
        Back("back01_02", false);
        Back("back01_03", false);
        Pic("bk_hik01", 0f, -1.0f);
        Pic("bk_hik02", 0f, -1.0f);
        Pic("bk_hik03", 0f, -1.0f);
        Pic("bk_hik04", 0f, -1.0f);
        Pic("bk_grs01", 0f, -2.6f);
        Pic("bk_grs02", 0f, -2.6f);
        Pic("bk_roc01", 0f, -2.2f);
        Pic("bk_roc03", 0f, -2.2f);
        Pic("bk_hata01", 5.5f, -2.0f);
        // Message for stage 01 only, passed as the second enum argument.
        Msg("bk_hsk01", 0.8f, 0.8f, -3.5f, 1.5f, 0, InfoMsg.eMsgNameStg01.A6_bk_hsk, 0);

        Step("ground1_0", World.SIZE_1MAP * 1.5f, 2.7f);   // StageData01: a gap of 2.8 in 1-2
        // A centre at POS_BTM_Y + 0.5 = -2.35 with height 1.0 puts the bottom on the ground line
        // at -2.85 and the top at -1.85.
        Step("step_Daikei", 2.0f, 1.0f, 0f, World.POS_BTM_Y + 0.5f);
        Step("stepStg01_01", 1.2f, 0.3f);
        // Step sets the step tag, which is then replaced by stepMove. Both steps move in local
        // space between -1 and 1 at PicPerSec 0.8: stepMvStg01_01 horizontally and stepMvStg01_02
        // vertically.
        foreach (string mv in new[] { "stepMvStg01_01", "stepMvStg01_02" })
        {
            GameObject go = Step(mv, 1.2f, 0.3f);
            go.tag = NameTag.stepMove;
            Build.Add<ObjRoundTrip>(go, r =>
            {
                r.MoveKind = ObjRoundTrip.eWorL.Local;
                r.MoveDirec = mv == "stepMvStg01_01" ? ObjRoundTrip.eVorH.Hor : ObjRoundTrip.eVorH.Ver;
                r.PosMin = -1f;
                r.PosMax = 1f;
                r.PicPerSec = 0.8f;
            });
        }
        // toge01 pairs a solid box with ObjDanger, and toge02 pairs a trigger box with
        // ObjDangerIsTri. The two differ in the collider's trigger flag as well as the script.
        GameObject toge01 = MapObj("toge01", "Untagged", NameLyr.StrGround);
        Box(toge01, 1.5f, 0.6f);
        Build.Add<ObjDanger>(toge01);
        GameObject toge02 = MapObj("toge02", "Untagged", NameLyr.StrGround);
        Box(toge02, 1.2f, 0.6f, true);
        Build.Add<ObjDangerIsTri>(toge02);

        FH("kbk01", 1.2f, 0.4f);
        FH("dnb01", 0.8f, 0.8f);
        FH("dnb02", 1.2f, 0.8f);
        FH("wf01", 1.6f, 0.3f);
        FH("bBall", 0.8f, 0.8f);

        // Coins fetch ClrRing, which CreateEffects built.
        GameObject coin = MapObj("coin01");
        Box(coin, 0.4f, 0.4f, true);
        Build.Add<CoinCtrl>(coin, c => c.goClrRing = Get("ClrRing"));
        Sheep("goal01");
        Sheep("goal02");

        // Each board gets ObjMsgCtrl with its default settings plus msgObjCtrl, and both boards
        // use type objBoard01.
        foreach (string name in new[] { "obj_board01", "obj_board02" })
        {
            GameObject board = MapObj(name);
            Box(board, 1.0f, 1.5f, true);
            Build.Add<ObjMsgCtrl>(board);
            Build.Add<msgObjCtrl>(board, m => m.type = msgObjCtrl.eObjType.objBoard01);
        }
        GameObject iv = MapObj("obj_msgObjIV", "Untagged", NameLyr.StrPicture);
        Box(iv, 1.0f, 1.0f, true);
        Build.Add<ObjMsgCtrl>(iv);
        Build.Add<msgObjCtrl>(iv, m => m.type = msgObjCtrl.eObjType.objIV);

        // Switch at x 0, with its cage 3.0 to the right and no high jump.
        OriSw("OriSw01", 0f, 3.0f, false);
        // Messages for stages 01 and 02, none for stage 00.
        GameObject kari = Msg("karihura01", 0.6f, 0.6f, 0f, 0f, 0, InfoMsg.eMsgNameStg01.A6_krifura, InfoMsg.eMsgNameStg02.A6_krifura);
        Build.Add<ObjAnmNear>(kari);

        // Kinematic body with gravity scale 0, so forces and gravity do not move it.
        GameObject kur = MapObj("kurione01", "Untagged", NameLyr.StrEnemy);
        Box(kur, 0.5f, 0.5f, true);
        Body(kur, 0f, RigidbodyType2D.Kinematic);
        Build.Add<ObjPLSeek>(kur);
        Build.Add<kurCtrl>(kur);

        // At y -2.55 the solid 0.8 by 0.6 box reaches down to -2.85, the ground line. A second,
        // larger 1.0 by 0.8 trigger box surrounds it.
        GameObject kmr = MapObj("kmr01", "Untagged", NameLyr.StrGround, 0f, -2.55f);
        Box(kmr, 0.8f, 0.6f);
        Box(kmr, 1.0f, 0.8f, true);
        // The hit child at local 0.35 with height 0.2 spans 0.25 to 0.45, overlapping the solid
        // box's top edge at 0.3. KmrCtrl receives it as ObjCharHit.
        GameObject kmrHit = Child(kmr, "ObjCharHit", 0f, 0.35f);
        Box(kmrHit, 0.8f, 0.2f, true);
        Build.Add<ObjCharHitCtrl>(kmrHit);
        Build.Add<ObjPLSeek>(kmr);
        Build.Add<ObjAnmNear>(kmr);
        Build.Add<ObjAnmLR>(kmr, a => { a.Mode = ObjAnmLR.eMode.FacionPLifNear; a.FlagScaleTurn = true; });
        Build.Add<KmrCtrl>(kmr, k => { k.ObjCharHit = kmrHit; k.sePuni01 = Get("sePuni01"); });
        Build.Add<ObjMsgCtrl>(kmr);
        Build.Add<msgObjCtrl>(kmr, m => m.type = msgObjCtrl.eObjType.objKmr);

        // egt01X must be registered before egt01 fetches it; the same holds for piMau and Sheep
        // ahead of mau.
        Pic("egt01X");
        GameObject egt = MapObj("egt01");
        Box(egt, 0.6f, 0.6f, true);
        Build.Add<EgtCtrl>(egt, e => e.egt01X = Get("egt01X"));
        Build.Add<ObjMsgCtrl>(egt);
        Build.Add<msgObjCtrl>(egt, m => m.type = msgObjCtrl.eObjType.objWarp);

        Pic("piMau");
        Sheep("Sheep");
        GameObject mau = MapObj("mau", NameTag.Enemy, NameLyr.StrEnemy);
        Box(mau, 1.2f, 1.2f, true);
        // The attack trigger is a child 0.8 below mau's centre, tagged Efc on the effect layer,
        // and is handed to mauCtrl as AtkEfc.
        GameObject atk = Child(mau, "AtkEfc", 0f, -0.8f, NameTag.Efc, NameLyr.StrEffect);
        Box(atk, 1.0f, 0.6f, true);
        Build.Add<ObjEfc>(atk, e => e.Kind = ObjEfc.eKind.AtkE);
        Build.Add<ObjPLSeek>(mau);
        Build.Add<ObjHitStop>(mau);
        Build.Add<mauCtrl>(mau, m =>
        {
            m.seHitJump = Get("seHitJump"); m.seDmg01 = Get("seDmg01"); m.AtkEfc = atk; m.Sheep = Get("Sheep");
            m.goEfcDnf = Get("efcDnf"); m.piMau = Get("piMau");
        });
    }

    /// <summary>A switch that turns the gravity of its cage (goOri) while someone stands on it.</summary>
    static void OriSw(string name, float x, float oriX, bool hiJump)
    {
        // The switch is a 1.0 by 0.3 trigger at POS_BTM_Y + 0.1 = -2.75. The cage child at local y
        // 0.7 sits at -2.05, and its 1.6-tall box reaches down to -2.85.
        GameObject sw = MapObj(name, "Untagged", NameLyr.StrDefault, x, World.POS_BTM_Y + 0.1f);
        Box(sw, 1.0f, 0.3f, true);
        // The cage and its top are offset by oriX along x from the switch. The cage gets art, a
        // solid box and a body with gravity scale 1.
        GameObject ori = Child(sw, "Ori", oriX, 0.7f, NameTag.step, NameLyr.StrGround);
        Art(ori);
        Box(ori, 1.2f, 1.6f);
        Body(ori, 1f);
        // OriTop at local 2.65 sits at world y -0.1, as a 1.2 by 0.2 solid box on the picture
        // layer.
        GameObject top = Child(sw, "OriTop", oriX, 2.65f, "Untagged", NameLyr.StrPicture);
        Box(top, 1.2f, 0.2f);
        Build.Add<OriSwCtrl>(sw, o => { o.goOri = ori; o.flagHiJump = hiJump; });
    }

    static void CreateStage02()
    {
        // Three backgrounds get the ground child. back02_11 has none and instead gets a Cm art
        // child driven by bk02_10CmCtrl.
        Back("back02_01", true);
        Back("back02_02", true);
        Back("back02_10", true);
        GameObject b11 = Back("back02_11", false);
        GameObject cm = Child(b11, "Cm");
        Art(cm);
        Build.Add<bk02_10CmCtrl>(cm);
        // All seven pictures share the offset (3.5, -1.8).
        foreach (string pic in new[] { "bkKanban01", "bkTree01", "bkTree02", "bkTree03", "bkKoya01", "bkKoya02", "bkUfo01" })
        {
            Pic(pic, 3.5f, -1.8f);
        }
        Msg("bk_hsk02", 0.8f, 0.6f, 5.0f, -2.5f, 0, 0, InfoMsg.eMsgNameStg02.A4_bk_hsk);
        Msg("bns01", 0.6f, 0.6f, 0f, 0f, 0, 0, InfoMsg.eMsgNameStg02.A0_Bns);
        Msg("ao01", 0.6f, 0.6f, 0f, 0f, 0, 0, InfoMsg.eMsgNameStg02.A0_Ao);
        Step("TreeStep01", 2.0f, 0.3f, 3.0f, -0.6f);
        Step("objKbk01", 1.2f, 0.4f);
        Step("blk01_X", 0.5f, 0.5f);
        // At y -2.55 the 0.6-tall box reaches down to -2.85, the ground line. Only its stage 02
        // message is set.
        GameObject cow = Step("fhUsi02", 1.2f, 0.6f, 0f, -2.55f);
        Build.Add<ObjMsgCtrl>(cow, c => { c.typeSet = ObjMsgCtrl.eTypeSet.StageEnum; c.numENStg02 = InfoMsg.eMsgNameStg02.A7_CBKuroge; });

        // Each is a solid 1.0 square inside a 1.2 square trigger, 0.1 larger on every side.
        // OriKCtrl holds efcDnf and seKeyOpen.
        foreach (string oriK in new[] { "oriK", "blk01_keys01", "blk01_keys02" })
        {
            GameObject go = MapObj(oriK, NameTag.step, NameLyr.StrGround);
            Box(go, 1.0f, 1.0f);
            Box(go, 1.2f, 1.2f, true);
            Build.Add<OriKCtrl>(go, o => { o.goEfcDnf = Get("efcDnf"); o.seKeyOpen = Get("seKeyOpen"); });
        }
        // Each cage's world x is the switch x plus oriX: -4.0 + 5.25 = 1.25, -1.0 - 3.5 = -4.5 and
        // 3.5 - 8.0 = -4.5. Only OriSw04 has flagHiJump set.
        OriSw("OriSw02", -4.0f, 5.25f, false);
        OriSw("OriSw03", -1.0f, -3.5f, false);
        OriSw("OriSw04", 3.5f, -8.0f, true);

        // The key is an Efc-tagged trigger of kind Key on the effect layer, with ObjPLSeek and
        // KeyCtrl.
        GameObject key = MapObj("key01", NameTag.Efc, NameLyr.StrEffect);
        Box(key, 0.4f, 0.4f, true);
        Build.Add<ObjEfc>(key, e => e.Kind = ObjEfc.eKind.Key);
        Build.Add<ObjPLSeek>(key);
        Build.Add<KeyCtrl>(key);

        // The three balloons differ only in name.
        foreach (string bln in new[] { "bln01_R", "bln01_G", "bln01_B" })
        {
            GameObject go = MapObj(bln);
            Box(go, 0.5f, 0.6f, true);
            Build.Add<bln01Ctrl>(go, b => { b.goEfcDnf = Get("efcDnf"); b.seBlnDmg = Get("seBlnDmg"); });
        }

        // Power 50 with a zero-gravity Dynamic body. FlagOneShot is set after Efc's own setter has
        // run, and ScreenOut self-destruction removes the effect off screen. czh01 and czh02 share
        // this one effect prefab.
        GameObject czhEfc = Efc("czh01Efc", ObjEfc.eKind.AtkP, 0.2f, 0.4f, 50f);
        Body(czhEfc, 0f);
        czhEfc.GetComponent<ObjEfc>().FlagOneShot = true;
        Build.Add<ObjSelfDest>(czhEfc, s => s.Kind = ObjSelfDest.eKind.ScreenOut);
        // czh01 has no collider; ObjEquip attaches it to a Char target, 0.4 above.
        GameObject czh = MapObj("czh01");
        Build.Add<ObjEquip>(czh, e => { e.Target = ObjEquip.eTgt.Char; e.PosAdd = new Vector2(0f, 0.4f); });
        Build.Add<CzhCtrl>(czh, c => { c.Efc = czhEfc; c.seShotCzh = Get("seShotCzh"); });
        // czh02 is a stage 02 message trigger that also carries its own CzhCtrl.
        GameObject czh2 = Msg("czh02", 0.6f, 0.6f, 0f, 0f, 0, 0, InfoMsg.eMsgNameStg02.A3_Czh);
        Build.Add<CzhCtrl>(czh2, c => { c.Efc = czhEfc; c.seShotCzh = Get("seShotCzh"); });

        GameObject coinEZ = MapObj("coin01EZ");
        Box(coinEZ, 0.4f, 0.4f, true);
        Build.Add<CoinCtrl>(coinEZ, c => c.goClrRing = Get("ClrRing"));
        // 敵がいなくなると出るゴール
        GameObject goalG = MapObj("goal01g");
        // The goal child starts inactive, so its GoalProc trigger is not live until ObjActCond
        // activates tgtGo under ZeroEnemy. goal01g itself has no collider.
        GameObject goalIn = Child(goalG, "Goal", 0f, 0f, NameTag.goal);
        Art(goalIn);
        Box(goalIn, 0.6f, 0.6f, true);
        Build.Add<GoalProc>(goalIn);
        goalIn.SetActive(false);
        Build.Add<ObjActCond>(goalG, a => { a.tgtGo = goalIn; a.ActCond = ObjActCond.eActCond.ZeroEnemy; });

        FH("tgFh01", 1.0f, 0.3f);
        FH("fhArpc", 0.8f, 0.5f);
        FH("fhUsi01", 1.2f, 0.6f);

        // 狼：ジャンプで噛みつく
        GameObject okmAtk = Efc("efcOkmAtk", ObjEfc.eKind.AtkE, 1.0f, 0.4f);    // 体より前に出る牙：跳びかかると当たる
        // The fang effect is a separate prefab handed to okmCtrl, not a child. The wolf has a
        // solid 0.8 by 0.6 box with gravity scale 1, so its bottom is at local -0.3, where
        // HitJumpEnm and Sdw sit.
        GameObject okm = MapObj("okm01", NameTag.Enemy, NameLyr.StrEnemy);
        Box(okm, 0.8f, 0.6f);
        Body(okm, 1f);
        GameObject okmHit = Child(okm, "HitJumpEnm", 0f, -0.3f);
        Box(okmHit, 0.6f, 0.1f, true);
        Build.Add<HitJumpProc>(okmHit);
        GameObject okmSdw = Child(okm, "Sdw", 0f, -0.3f);
        Art(okmSdw);
        Build.Add<ObjPLSeek>(okm);
        Build.Add<okmCtrl>(okm, o =>
        {
            o.goEfcDnf = Get("efcDnf"); o.seHitJump = Get("seHitJump");
            o.efcOkmAtk = okmAtk; o.goHitJumpEnm = okmHit; o.goSdw = okmSdw;
        });

        // UFO：種類ごと
        GameObject beam = Efc("efcUfoAtk01", ObjEfc.eKind.AtkE, 0.2f, 0.5f);
        beam.GetComponent<ObjEfc>().HitStep = true;     // ×ブロック（足場）が防ぐ
        Body(beam, 0f, RigidbodyType2D.Kinematic);      // 動かない足場とも当たるように
        // Moves at (0, -2.5) through ObjMove and self-destructs once off screen.
        Build.Add<ObjMove>(beam, m => m.CoefMove = new Vector2(0f, -2.5f));
        Build.Add<ObjSelfDest>(beam, s => s.Kind = ObjSelfDest.eKind.ScreenOut);
        // SheepUfo must exist before the loop, because the Sheep-type UFO carries it.
        Sheep("SheepUfo");
        // The six entries give ufo01 to ufo06. ufo02, the Sheep type, gets SheepUfo in
        // efcAtk01orSheep, and all the others get the beam.
        var types = new[] { ufoCtrl.eType.Normal, ufoCtrl.eType.Sheep, ufoCtrl.eType.Fall, ufoCtrl.eType.Normal, ufoCtrl.eType.Normal, ufoCtrl.eType.Gun };
        for (int i = 0; i < types.Length; i++)
        {
            ufoCtrl.eType type = types[i];
            // 乗れる足場（stepMove）：乗ったキャラや足場は子になり、倒されると OffChildGo で降ろされる
            GameObject ufo = MapObj("ufo0" + (i + 1), NameTag.stepMove, NameLyr.StrEnemy);
            Box(ufo, 0.8f, 0.5f);
            Build.Add<ObjPLSeek>(ufo);
            Build.Add<ufoCtrl>(ufo, u =>
            {
                u.Type = type; u.efcAtk01orSheep = type == ufoCtrl.eType.Sheep ? Get("SheepUfo") : beam;
                u.goEfcDnf = Get("efcDnf"); u.seHitJump = Get("seHitJump");
            });
        }

        // UFOのボス
        GameObject wp = Add(Prefab("ufoWP", NameTag.Enemy, NameLyr.StrEnemy));
        Box(wp, 0.5f, 0.5f, true);
        Build.Add<ObjRTTStatic>(wp);
        Build.Add<ufoWPCtrl>(wp, u => { u.Type = ufoWPCtrl.eType.First; u.efcAtk01 = beam; u.goEfcDnf = Get("efcDnf"); u.seHitJump = Get("seHitJump"); });
        // A step two maps wide (25.6) and 0.6 tall, which ufoBB fetches as goBGnd.
        Step("bGnd", World.SIZE_1MAP * 2, 0.6f);
        GameObject stars = Add(Prefab("goStars01", "Untagged", NameLyr.StrPicture));
        Build.Add<ObjRound>(stars, r => r.Speed = 5f);
        Pic("piUfoBB");
        // ufoBB is a 3 by 1 trigger at y 6.0. It is wired to ufoWP, bGnd, the stars, SheepUfo,
        // efcDnf, seDmg and piUfoBB, all built above.
        GameObject bb = MapObj("ufoBB", "Untagged", "Default", 0f, 6.0f);
        Box(bb, 3.0f, 1.0f, true);
        Build.Add<ObjPLSeek>(bb);
        Build.Add<ObjHitStop>(bb);
        Build.Add<ufoBBCtrl>(bb, u =>
        {
            u.ufoWP = wp; u.goBGnd = Get("bGnd"); u.goStars01 = stars; u.Sheep = Get("SheepUfo");
            u.goEfcDnf = Get("efcDnf"); u.seDmg = Get("seDmg"); u.piUfoBB = Get("piUfoBB");
        });
    }
}
