/*
 * Builds and runs one area of a stage at a time. SetStage clears the previous objects, may start
 * an opening event, and calls InstStage, which instantiates the background, the player, the area
 * objects and the start marker from the AreaInfo chosen by GameInfo's stage and area numbers. Each
 * frame, Update sets the starting control target once per area, then watches GameInfo.State for a
 * miss, a return home or a goal. Each of these runs a hit stop, ring effects and a timer before
 * GameProc.ChangeArea is called. While no goal sequence is running, the shuffled FH pieces are
 * dropped one by one from posStartFH, with a preview of the next one and a remaining count. Init
 * must run before SetStage because it caches the components and the Objects, FHs and Players
 * parents.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageProc : MonoBehaviour
{
    public GameObject goImgNext;
    public GameObject goDropFHIcon;
    public GameObject goObjEnding;
    public GameObject char_sch;
    public GameObject char_kha;

    private GameProc scGameProc;
    private ClrCtrl scClrCtrl;
    private NextCtrl scNextCtrl;

    private StageData00 scStageData00;
    private StageData01 scStageData01;
    private StageData02 scStageData02;

    private ObjShake scObjShake;

    private Transform tfPlayer;
    private Transform tfObjects;
    private Transform tfFHs;
    private Transform tfPlayers;

    /// <summary>
    /// Holds the current shuffled order of FH pieces. countFHs is the index of the next entry to
    /// take from it.
    /// </summary>
    private List<AreaInfo.ObjInfo> listFH = new List<AreaInfo.ObjInfo>();
    private int countFHs;

    /// <summary>
    /// This default is overwritten with each area's PosStartFH in InstStage.
    /// </summary>
    private Vector3 posStartFH = AreaInfo.POS_START_FH_DEF;

    private AreaInfo.eKindArea kindArea;

    private GameObject goTroubleshooter;
    private GameObject my_back;
    private GameObject goPL;//プレイヤー
    private GameObject goGOAL;//ゴール
    private GameObject goNextFH;//次に出すやつ
    private GameObject goImgNextFH;//次のやつ
    private GameObject goMyImgNext;//リストの上に出るUI
    private GameObject goMyDropFHIcon;//ゴールに居るやつ
    private Transform tfBackB;//背景B
    private Transform tfBackC;//背景C
    private BackCtrl scMyBack;

    /// <summary>
    /// Counted down with Time.unscaledDeltaTime, so time scaling does not affect it.
    /// </summary>
    private static readonly float TIME_HITSTOP = 0.15f;
    private static readonly float TIME_GOAL = 0.5f;
    /// <summary>
    /// Replaces TIME_GOAL only when the cleared area is the last one of its stage.
    /// </summary>
    private static readonly float TIME_GOAL_LONG = 1.5f;
    private static readonly Vector3 POS_IMG_NEXT = new Vector3(4.75f, 2.5f, 0.0f);
    private static readonly float TIME_NEXT_FH = 0.5f;
    /// <summary>
    /// The player's y position must be below this value before the next FH piece is dropped.
    /// </summary>
    private static readonly float POS_RIM_TOP_CHAR = 2.75f;

    /// <summary>最後のエリアかのフラグ</summary>
    private bool flagLastArea
    {
        // An area is last once its number reaches CountArea - 1. With CountArea 3, areas 0 and 1
        // return false and area 2 returns true. Home and any unlisted stage always count as last.
        get
        {
            if (GameInfo.StageNum == GameInfo.SNum.Stage1)
            {
                return GameInfo.AreaNum >= StageData01.CountArea - 1;
            }
            else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
            {
                return GameInfo.AreaNum >= StageData02.CountArea - 1;
            }
            return true;
        }
    }
    /// <summary>スタートエリアフラグ</summary>
    private bool flagStartArea;
    /// <summary>ミスフラグ</summary>
    private bool flagMiss;
    /// <summary>自宅に帰るフラグ</summary>
    private bool flagHomeBack;
    /// <summary>ゴールフラグ</summary>
    private bool flagGoal;
    /// <summary>
    /// Records which outcome started the goal sequence, so that the end of the hit stop in WorkGoal
    /// picks the matching ring and actions.
    /// </summary>
    private GameInfo.States stateClear = GameInfo.States.Miss;
    /// <summary>ゴールタイマー</summary>
    private float timerGoal;
    /// <summary>ヒットストップのタイマー</summary>
    private float timerHitStop;
    /// <summary>次のやつまでのタイマー</summary>
    private float timerNextFH;
    /// <summary>次のやつを生成するフラグ</summary>
    private bool flagNextFH;
    /// <summary>初期に割り振る番号</summary>
    private int counterOILforObj;
    /// <summary>
    /// FH pieces get their own InitData numbers, counted apart from the area objects. Both counters
    /// restart at 0 in InstStage.
    /// </summary>
    private int counterOILforFH;
    /// <summary>
    /// Compared with StageNum + 1 in WorkGoalCore to tell whether the cleared stage was the final
    /// one.
    /// </summary>
    public static readonly int MAX_STAGE = 3;

    public void Init()
    {
        // Caches GameProc, the camera shake and the three stage data components once. All later
        // methods rely on these references.
        scGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();
        scObjShake = Camera.main.gameObject.GetComponent<ObjShake>();
        scClrCtrl = this.GetComponent<ClrCtrl>();
        scStageData00 = this.GetComponent<StageData00>();
        scStageData01 = this.GetComponent<StageData01>();
        scStageData02 = this.GetComponent<StageData02>();

        //キャラクターを選択してもらってスタート
        Option.eTroubleshooter enChar = SysData.GetTroubleshooter();
        // Any character value that is not handled here falls back to char_sch.
        if (enChar == Option.eTroubleshooter.sachi) goTroubleshooter = char_sch;
        else if (enChar == Option.eTroubleshooter.kyoha) goTroubleshooter = char_kha;
        else goTroubleshooter = char_sch;
        //ステージデータにオブジェクトを詰めます。
        scStageData00.InitStage(goTroubleshooter);
        // All three stage data components get the chosen character, whichever stage will be
        // played.
        scStageData01.InitStage(goTroubleshooter);
        scStageData02.InitStage(goTroubleshooter);

        // These parents are found by child name. ClearStage checks each for null before emptying
        // it.
        tfObjects = this.transform.Find("Objects");
        tfFHs = this.transform.Find("FHs");
        tfPlayers = this.transform.Find("Players");
    }

    private void Update()
    {
        // CheckNext may set flagGoal in this same frame. In that case SetNextFH is skipped, so no
        // new piece is dropped once a goal sequence begins.
        CheckDRC();
        CheckNext();
        if (!flagGoal)
        {
            SetNextFH();
        }
    }

    /// <summary>DRC状態チェック</summary>
    public void CheckDRC()
    {
        // SetStage resets flagStartArea, so this block runs once, on the first Update of each
        // area. OnlyChar and StartChar areas begin with control on the character and the player
        // zoom camera. Other areas begin on FH control with the default camera. ChangeControlTgt
        // is only called when the current target is the wrong one.
        if (!flagStartArea)
        {
            //最初だけここに来る
            if (kindArea == AreaInfo.eKindArea.OnlyChar || kindArea == AreaInfo.eKindArea.StartChar)
            {
                if (GameInfo.ControlTgt == GameInfo.CTgt.FH)
                {
                    GameInfo.ChangeControlTgt();
                    scGameProc.SetCmrMode(CmrCtrl.CameraMode.PlayerZoom);
                }
            }
            else
            {
                if (GameInfo.ControlTgt == GameInfo.CTgt.Char)
                {
                    GameInfo.ChangeControlTgt();
                    scGameProc.SetCmrMode(CmrCtrl.CameraMode.Default);
                }
            }
            flagStartArea = true;
        }
    }

    /// <summary>次のステージにいくか</summary>
    public void CheckNext()
    {
        // Miss sets flagGoal itself and returns before the Goal branch. When WorkGoal later runs,
        // it skips its own setup and keeps stateClear as Miss.
        if (GameInfo.State == GameInfo.States.Miss)
        {
            flagMiss = true;
            stateClear = GameInfo.States.Miss;
            timerGoal = TIME_GOAL;
            scGameProc.ClrAllMsg();
            GameInfo.SetStateGoal();
            scGameProc.PlaySE(SeCtrlForGP.SEs.Miss);
            scObjShake.DamageShake(ObjShake.Impacts.low);
            World.SetPose(true);
            timerHitStop = TIME_HITSTOP;
            flagGoal = true;
            return;
        }

        // A return home plays the GetSheep sound like a goal, but without the camera shake that
        // Miss and Goal use.
        if (GameInfo.State == GameInfo.States.HomeBack)
        {
            flagHomeBack = true;
            stateClear = GameInfo.States.HomeBack;
            timerGoal = TIME_GOAL;
            scGameProc.ClrAllMsg();
            GameInfo.SetStateGoal();
            scGameProc.PlaySE(SeCtrlForGP.SEs.GetSheep);
            World.SetPose(true);
            timerHitStop = TIME_HITSTOP;
            flagGoal = true;
            return;
        }

        //ゴール時の処理
        if (GameInfo.State == GameInfo.States.Goal)
        {
            WorkGoal();
        }
    }

    /// <summary>ゴールのジョブ</summary>
    private void WorkGoal()
    {
        // On a plain Goal, the first call only sets things up and returns. The hit stop starts on
        // the next frame.
        if (!flagGoal)
        {
            timerGoal = TIME_GOAL;
            stateClear = GameInfo.States.Goal;
            scGameProc.ClrAllMsg();
            scGameProc.PlaySE(SeCtrlForGP.SEs.GetSheep);
            scObjShake.DamageShake(ObjShake.Impacts.low);
            World.SetPose(true);
            timerHitStop = TIME_HITSTOP;
            flagGoal = true;
            return;
        }
        // Hit stop runs in unscaled time. On the frame it reaches zero, the player is hidden and a
        // ring is spawned in its place. WorkGoalCore starts on the following frame.
        if (timerHitStop > 0.0f)
        {
            timerHitStop -= Time.unscaledDeltaTime;
            if (timerHitStop <= 0.0f)
            {
                if (stateClear == GameInfo.States.Miss)
                {
                    goPL.SetActive(false);
                    Instantiate(scClrCtrl.GetGOMissRing(), goPL.transform.position, Quaternion.identity, tfObjects);
                }
                else if (stateClear == GameInfo.States.HomeBack)
                {
                    goPL.SetActive(false);
                    Instantiate(scClrCtrl.GetGOClearRing(), goPL.transform.position, Quaternion.identity, tfObjects);
                }
                else
                {
                    // Clearing the last area also shows the clear image and sound, and stretches
                    // the wait to 1.5 s.
                    if (flagLastArea)
                    {
                        timerGoal = TIME_GOAL_LONG;
                        scClrCtrl.SetClrImage();
                        scGameProc.PlaySE(SeCtrlForGP.SEs.ClearStage);
                    }
                    goPL.SetActive(false);
                    goGOAL.SetActive(false);
                    // The same clear-ring prefab is spawned at both the player and the goal. Their
                    // transforms can still be read after SetActive(false).
                    GameObject goRing = scClrCtrl.GetGOClearRing();
                    Instantiate(goRing, goPL.transform.position, Quaternion.identity, tfObjects);
                    Instantiate(goRing, goGOAL.transform.position, Quaternion.identity, tfObjects);
                }
            }
        }
        else
        {
            WorkGoalCore();
        }
    }

    /// <summary>ゴールのジョブの核心部</summary>
    private void WorkGoalCore()
    {
        // After a miss, neither branch below changes the stage or area numbers, so ChangeArea
        // reloads the same area. Coins and saving are skipped.
        timerGoal -= Time.unscaledDeltaTime;
        if (timerGoal <= 0.0f)
        {
            if (flagHomeBack)
            {
                // Coins are awarded on a return home as well, but only when FlagCoinGet was set
                // during the area.
                if (GameInfo.FlagCoinGet)
                {
                    //ゴールに辿り着いていたら
                    SysData.AddCoins((int)GameInfo.StageNum, GameInfo.AreaNum);
                }
                GameInfo.SetStageNum(GameInfo.SNum.Home);
                GameInfo.SetAreaNum(0);
            }
            else if (!flagMiss)
            {
                if (GameInfo.FlagCoinGet)
                {
                    //ゴールに辿り着いていたら
                    SysData.AddCoins((int)GameInfo.StageNum, GameInfo.AreaNum);
                }
                if (!flagLastArea)
                {
                    GameInfo.SetAreaNum(GameInfo.AreaNum + 1);
                }
                else//ステージクリアならスタート地点に戻す時の設定をする
                {
                    // With MAX_STAGE 3, clearing stage number 1 gives 2, so NewStage becomes 2 and
                    // play returns home. Stage number 2 gives 3, so SetGameClear runs and the
                    // stage and area numbers stay as they were.
                    if (GameInfo.StageNum + 1 != (GameInfo.SNum)MAX_STAGE)
                    {
                        SysData.ThisData.NewStage = (int)GameInfo.StageNum + 1;//ニューステージをセット
                        GameInfo.SetStageNum(GameInfo.SNum.Home);
                        GameInfo.SetAreaNum(0);
                    }
                    else
                    {
                        GameInfo.SetGameClear();
                    }
                }
                // Saving happens only after a cleared area, never after a miss or a return home.
                scGameProc.SaveData();
            }
            // Receives the numbers as updated above: the next area, home area 0, or the same area
            // after a miss.
            scGameProc.ChangeArea((int)GameInfo.StageNum, GameInfo.AreaNum);
        }
    }


    /// <summary>ステージのセット</summary>
    public void SetStage(int indexS, int indexA)
    {
        scGameProc.SetActiveRimTop(false);

        // The ending replaces the stage entirely. It returns before the stage and area numbers are
        // set and before any area is built.
        if (GameInfo.FlagEnding)
        {
            //エンディングをつける
            scClrCtrl.ClrAllImage();
            ClearStage();
            Instantiate(goObjEnding, Vector2.zero, Quaternion.identity, tfObjects);
            return;
        }
        // The numbers are set before InstStage because GetAreaInfo reads them from GameInfo.
        // flagMiss and flagHomeBack still hold the previous area's result when
        // CheckAndSetStartEvent runs, so no opening event follows a miss or a return home. They
        // are reset only further down.
        GameInfo.SetStageNum(indexS);
        GameInfo.SetAreaNum(indexA);
        //新規に始まるならゲーム状態に移行
        if (!CheckAndSetStartEvent(indexS, indexA))
        {
            World.SetPose(false);
            GameInfo.SetState(GameInfo.States.Game);
        }
        scClrCtrl.ClrAllImage();
        ClearStage();
        flagMiss = false;
        flagHomeBack = false;
        flagGoal = false;
        countFHs = 0;
        flagStartArea = false;
        //次のリストを作る
        goMyImgNext = Instantiate(goImgNext, POS_IMG_NEXT, Quaternion.identity, tfFHs);
        goMyImgNext.SetActive(false);
        scNextCtrl = goMyImgNext.GetComponent<NextCtrl>();

        //インスタンス化
        if (!InstStage())
        {
            scGameProc.SetCmrMode(CmrCtrl.CameraMode.Default);
            World.SetPose(false);
            GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>().TitleBack();
        }
    }

    /// <summary>ステージ上のオブジェクトインスタンス化</summary>
    private bool InstStage()
    {
        bool flagInst = true;
        AreaInfo areaInfo = GetAreaInfo();
        if (areaInfo == null)
        {
            flagInst = false;
        }
        else
        {
            // Copied for later use by CreateFH and SetFHGO, which run after this method returns.
            kindArea = areaInfo.Kind;
            posStartFH = areaInfo.PosStartFH;

            my_back = Instantiate(areaInfo.Backs.Go);
            scMyBack = my_back.GetComponent<BackCtrl>();
            // Must follow the scMyBack assignment, because it reads the B and C layers from that
            // component.
            GetTFBacks();

            counterOILforObj = 0;
            counterOILforFH = 0;
            AreaInfo.ObjInfo co = areaInfo.CharInfo;
            // The player always gets InitData number 0. Area objects also start counting at 0, but
            // as a separate sequence.
            goPL = Instantiate(co.Go, new Vector3(co.PosX, co.PosY), Quaternion.identity, tfPlayers);
            goPL.GetComponent<ObjData>().InitData(0, co.PosX, co.PosY, co.Asymmetry, co.FlagLeft);
            tfPlayer = goPL.transform;

            bool flagSyncBackOut = false;//背景と同期していたらエリアにオブジェクトを配置し、フラグをOnにする。
            // Objects marked SyncBack go under the matching background layer if that layer exists.
            // Otherwise they go under Objects. goGOAL ends up as the last object in ListObj,
            // unless SetGoGoal replaces it.
            foreach (AreaInfo.ObjInfo oi in areaInfo.ListObj)
            {
                flagSyncBackOut = false;//1つ前の周回の結果がこのループに関係してくるかもだから、毎回更新してく
                ObjData coSd = oi.Go.GetComponent<ObjData>();
                if (coSd.SyncBack != ObjData.SyncBacks.None)//背景と連動する場合の処理
                {
                    if (tfBackB != null && coSd.SyncBack == ObjData.SyncBacks.BackB)
                    {
                        goGOAL = Instantiate(oi.Go, new Vector3(oi.PosX, oi.PosY), Quaternion.identity, tfBackB);
                        flagSyncBackOut = true;
                    }
                    else if (tfBackC != null && coSd.SyncBack == ObjData.SyncBacks.BackC)
                    {
                        goGOAL = Instantiate(oi.Go, new Vector3(oi.PosX, oi.PosY), Quaternion.identity, tfBackC);
                        flagSyncBackOut = true;
                    }
                }
                if (!flagSyncBackOut)
                {
                    goGOAL = Instantiate(oi.Go, new Vector3(oi.PosX, oi.PosY), Quaternion.identity, tfObjects);
                }
                goGOAL.GetComponent<ObjData>().InitData(counterOILforObj, oi.PosX, oi.PosY, oi.Asymmetry, oi.FlagLeft);
                counterOILforObj++;
            }

            // Areas with FHType None are flagged as empty, so SetNextFH never drops anything in
            // them.
            if (areaInfo.FHType == AreaInfo.eAreaFHType.None)
            {
                GameInfo.SetFlagEmptyFH(true);
            }
            else
            {
                GameInfo.SetFlagEmptyFH(false);
                goMyDropFHIcon = Instantiate(goDropFHIcon, areaInfo.PosStartFH, Quaternion.identity, tfFHs);
                goMyDropFHIcon.SetActive(false);
                if (kindArea != AreaInfo.eKindArea.OnlyChar)
                {
                    // OnlyChar areas get the drop icon but no shuffle and no first piece.
                    ShuffleListFH();
                    CreateFH1st();
                }
                scGameProc.SetActiveRimTop(true);//スタートマーク
            }
        }
        return flagInst;
    }

    /// <summary>次のオブジェクト生成（最初）</summary>
    public void CreateFH1st()
    {
        if (kindArea != AreaInfo.eKindArea.OnlyChar)
        {
            // countFHs is 0 here, because SetStage reset it. An empty list leaves nothing queued
            // or spawned.
            if (listFH.Count > 0)
            {
                goNextFH = listFH[countFHs].Go;
                countFHs++;
                // CreateFH then spawns the entry just taken and queues the following one as the
                // preview.
                CreateFH();
            }
        }
    }

    /// <summary>次のオブジェクトの出し方を決める</summary>
    public void SetNextFH()
    {
        //オブジェクトが存在する、かつ次のオブジェクトを出すフラグがあり、RimTopにあるオブジェクトがなくて、キャラが規定のY座標以下にいたら処理スタート
        if (!GameInfo.FlagEmptyFH && GameInfo.FlagSetFH && (!GameInfo.FlagInRimTopFH)
            && tfPlayer.position.y < POS_RIM_TOP_CHAR)
        {
            if (flagNextFH)
            {
                if (timerNextFH <= 0.0f)
                {
                    flagNextFH = false;
                    CreateFH();
                }
                else
                {
                    timerNextFH -= Time.deltaTime;
                }
            }
            else
            {
                timerNextFH = TIME_NEXT_FH;
                flagNextFH = true;
            }
        }
    }

    /// <summary>次のオブジェクト生成（2回目以降）</summary>
    public void CreateFH()
    {
        if (kindArea != AreaInfo.eKindArea.OnlyChar)
        {
            bool setNext = false;
            bool flagResetNext = false;
            // countFHs at or past Count means the previewed piece is the last one in the list.
            // Example with three entries: CreateFH1st takes 0; calls then spawn 0 and queue 1,
            // spawn 1 and queue 2, and finally spawn 2. At that point a Single area stops, and any
            // other type reshuffles and queues the first entry of the new order.
            if (countFHs >= listFH.Count)
            {
                if (!GameInfo.FlagEmptyFH)
                {
                    SetFHGO();//終了
                }
                if (GetAreaInfo().FHType == AreaInfo.eAreaFHType.Single)
                {
                    GameInfo.SetFlagEmptyFH(true);//終了
                }
                else
                {
                    ShuffleListFH();
                    countFHs = 0;
                    //次の物をInstantiateでオブジェクト化してNextに入れる
                    goNextFH = listFH[countFHs].Go;
                    countFHs++;
                    flagResetNext = true;
                }
            }
            else
            {
                setNext = true;
            }

            //セットに進む
            if (setNext)
            {
                // The current goNextFH is spawned first, and only then is it replaced by the next
                // entry for the preview.
                SetFHGO();//現在のオブジェクトを発生させる
                //次の物をInstantiateでオブジェクト化してNextに入れる
                goNextFH = listFH[countFHs].Go;
                SetNext(true);
                countFHs++;
            }
            else
            {
                // False only when a Single area has run out, which hides the preview, the panel
                // and the drop icon.
                if (flagResetNext) SetNext(true);
                else SetNext(false);
            }
        }
    }

    /// <summary>オブジェクトの生成</summary>
    public void SetFHGO()
    {
        // The piece is instantiated at posStartFH, but InitData receives the y value raised by the
        // prefab's own initOffsetPosY.
        float initOY = goNextFH.GetComponent<FHCtrl>().initOffsetPosY;
        GameObject goNewFH = Instantiate(goNextFH,
            posStartFH,
            Quaternion.identity, tfFHs);
        goNewFH.GetComponent<ObjData>().InitData(counterOILforFH, posStartFH.x,
            posStartFH.y + initOY, true, false);
        counterOILforFH++;
    }

    /// <summary>次に出すものの表示を切り替える</summary>
    /// <param name="flagSet">次に出すものの絵Onフラグ</param>
    public void SetNext(bool flagSet)
    {
        // Shows listFH.Count - countFHs before CreateFH increments countFHs. With three entries,
        // after the first drop this shows 3 - 1 = 2, which covers the previewed piece and the one
        // after it.
        if (flagSet)
        {
            // DestroyImmediate removes the old preview at once, so it never overlaps the new one
            // at POS_IMG_NEXT in the same frame.
            if (goImgNextFH != null) DestroyImmediate(goImgNextFH);
            goImgNextFH = Instantiate(goNextFH, POS_IMG_NEXT, Quaternion.identity, tfFHs);
            goImgNextFH.GetComponent<FHCtrl>().SetNextMode();
            goMyImgNext.SetActive(true);
            scNextCtrl.SetNum(listFH.Count - countFHs);
            goMyDropFHIcon.SetActive(true);
        }
        else
        {
            if (goImgNextFH != null) DestroyImmediate(goImgNextFH);
            goMyImgNext.SetActive(false);
            goMyDropFHIcon.SetActive(false);
        }
    }


    /// <summary>ステージのオブジェクトを消す</summary>
    public void ClearStage()
    {
        if (my_back != null)
        {
            DestroyImmediate(my_back);
            scMyBack = null;
        }
        if (tfObjects != null)
        {
            // The child count is read once, and index 0 is destroyed each time. DestroyImmediate
            // detaches the child at once, so the remaining children shift down.
            int childs = tfObjects.childCount;
            for (int i = 0; i < childs; i++)
            {
                DestroyImmediate(tfObjects.GetChild(0).gameObject);
            }
        }
        ClearFHs();
        if (tfPlayers != null)
        {
            int childs = tfPlayers.childCount;
            for (int i = 0; i < childs; i++)
            {
                DestroyImmediate(tfPlayers.GetChild(0).gameObject);
            }
        }
        // The coin flag is cleared with the objects, so an area's coin never carries into the next
        // area.
        GameInfo.SetFlagCoinGet(false);
    }

    /// <summary>足場だけは別にクリアしたい時の関数</summary>
    public void ClearFHs()
    {
        if (tfFHs != null)
        {
            int childs = tfFHs.childCount;
            for (int i = 0; i < childs; i++)
            {
                DestroyImmediate(tfFHs.GetChild(0).gameObject);
            }
        }
        // Clearing FlagSetFH keeps SetNextFH from dropping a piece until it is set again.
        GameInfo.SetFlagSetFH(false);
    }

    /// <summary>Listをシャッフルするやつ</summary>
    public void ShuffleListFH()
    {
        listFH.Clear();
        // The area's ListFH is copied, so removing items while shuffling leaves the stage data
        // untouched.
        List<AreaInfo.ObjInfo> listTempFH = new List<AreaInfo.ObjInfo>(GetAreaInfo().ListFH);//中身をコピーする形で複製
        if (listTempFH != null)
        {
            while (listTempFH.Count > 0)
            {
                // Unity's integer Random.Range excludes its maximum. Each remaining item is
                // equally likely to come next, which gives a uniform random order.
                int indexShuffle = Random.Range(0, listTempFH.Count);
                listFH.Add(listTempFH[indexShuffle]);
                listTempFH.RemoveAt(indexShuffle);
            }
        }
    }

    /// <summary>自分がいるエリアに関するInfoをゲット</summary>
    /// <remarks>無かったらnull</remarks>
    private AreaInfo GetAreaInfo()
    {
        // Returns null for an area number past the end of its list, or for a stage other than
        // Home, Stage1 or Stage2. InstStage treats null as a failure.
        AreaInfo areaInfo = null;
        if (GameInfo.StageNum == GameInfo.SNum.Home)
        {
            if (GameInfo.AreaNum < scStageData00.AreaDataList.Count)
            {
                areaInfo = scStageData00.AreaDataList[GameInfo.AreaNum];
            }
        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum < scStageData01.AreaDataList.Count)
            {
                areaInfo = scStageData01.AreaDataList[GameInfo.AreaNum];
            }
        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
        {
            if (GameInfo.AreaNum < scStageData02.AreaDataList.Count)
            {
                areaInfo = scStageData02.AreaDataList[GameInfo.AreaNum];
            }
        }
        return areaInfo;
    }

    /// <summary>背景のジョブをやらせる</summary>
    /// <remarks>
    /// 時間経過でのスペースの進行具合に関わる。
    /// WorkUpdateだとエリアの始まりに縮小してしまう感じだったので、外部からのUpdateにする。
    /// </remarks>
    public void WorkBacks()
    {
        // Called from outside this class rather than from Update, and does nothing while no
        // background exists.
        if (scMyBack != null) scMyBack.SetBackPos();
    }

    /// <summary>開始時のイベント管理</summary>
    private bool CheckAndSetStartEvent(int indexS, int indexA)
    {
        bool result = false;
        // Only the first area of a stage can start an event, and never right after a miss or a
        // return home. The mainScEvNum counter orders the events. Stage 1 fires when the counter
        // is 0 and sets it to 1. Home fires when it is 1 and sets it to 2. Any other stage fires
        // when the counter equals its index and sets it to index + 1; for example, counter 2 at
        // stage 2 fires and sets it to 3.
        if (indexA == 0 && !flagMiss && !flagHomeBack)
        {
            int nowNumEvent = SysData.GetFlags(SysData.eFlags.mainScEvNum);
            int newNumEvent = nowNumEvent;
            if (indexS == 1)
            {
                if (nowNumEvent == 0)
                {
                    result = true;
                    newNumEvent = 1;
                }
            }
            else if (indexS == 0)
            {
                if (nowNumEvent == 1)
                {
                    result = true;
                    newNumEvent = 2;
                }
            }
            else if (indexS == nowNumEvent)
            {
                result = true;
                newNumEvent = (indexS + 1);
            }

            // Returning true tells SetStage to leave the pause and the game state as they are.
            if (result)
            {
                scGameProc.StartEvent(indexS);
                SysData.SetFlags(SysData.eFlags.mainScEvNum, newNumEvent);
            }
        }
        return result;
    }

    /// <summary>ゴールのオブジェクトを差し替える</summary>
    public void SetGoGoal(GameObject go)
    {
        // A null argument is ignored, so the goal picked in InstStage stays in place.
        if (go != null) goGOAL = go;
    }

    /// <summary>背景のTFを取得する</summary>
    /// <remarks>
    /// 各背景と連動するオブジェクトを呼び寄せる親としてStageProcが持つ。
    /// </remarks>
    private void GetTFBacks()
    {
        // Both are cleared first, so a background without a B or C layer leaves that field null.
        // InstStage then parents synced objects under Objects instead.
        tfBackB = null;
        tfBackC = null;
        GameObject goBackB = scMyBack.GetGoBackB();
        if (goBackB != null) tfBackB = goBackB.transform;
        GameObject goBackC = scMyBack.GetGoBackC();
        if (goBackC != null) tfBackC = goBackC.transform;
    }
}
