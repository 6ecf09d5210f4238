/*
 * Runs the player character each frame while the game is in its Game state. It picks input by
 * control target, passes horizontal input to the run component and the B button to the jump
 * component, and plays jump and landing sounds from the jump result. The troubleshooter setting
 * picks run speed and jump forces and, for kyoha, enables a net throw on C. Button A switches
 * control between character and foothold and resets the camera, and touching dangerous effects
 * marks a miss.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤーのステートを管理する
/// </summary>
public class CharCtrl : MonoBehaviour
{
    // Static
    public static bool FlagReInit { get; set; } = false;
    public static readonly float GRAVI_DEFAULT = 3;
    /// <summary>
    /// The idle animation fires after 8 seconds plus a random 0 to 4 seconds without input.
    /// </summary>
    private static readonly float TIME_EVTINT_WAIT = 8;
    private static readonly float TIME_EVTINT_WAIT_ADDRAND = 4;
    private static readonly int ANM_EVTINT_WAIT = 0;
    private static readonly int ANM_EVTINT_CHANGE_FH = 2;
    private static readonly float SPEED_MAX_SCH = 2.9f;
    private static readonly float JMP_FRC_SCH = 5f;
    private static readonly float SPEED_MAX_KHA = 2.5f;
    private static readonly float JMP_FRC_KHA = 4.8f;
    
    // Inport
    Animator animator;
    ObjData objData;
    ObjWStdRun objWStdRun;
    ObjWJmp objWJmp;
    CharKha scCharKha;
    GameProc scGameProc;
    Option.eTroubleshooter TrbSt;

    // Parameter Var
    float forceRun = 50; //走り加算値
    float speedMaxRun = SPEED_MAX_SCH; //走り速度
    /// <summary>
    /// Jump forces handed to ObjWJmp; kyoha's list has two entries and the other setting three.
    /// </summary>
    List<float> jumpForce;

    // Internal Value
    float valTimerNoKeyRand; //待機アニメーション回数の間隔


    void Start()
    {
        animator = GetComponent<Animator>();
        objData = GetComponent<ObjData>();
        objWStdRun = GetComponent<ObjWStdRun>();
        objWJmp = GetComponent<ObjWJmp>();
        scGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();

        TrbSt = SysData.GetTroubleshooter();
        // Only kyoha fetches CharKha; scCharKha stays null otherwise, which is why the C-button
        // branch also checks the troubleshooter.
        if (TrbSt == Option.eTroubleshooter.kyoha)
        {
            scCharKha = GetComponent<CharKha>();
            scCharKha.Init();
            speedMaxRun = SPEED_MAX_KHA;
            jumpForce = new List<float>() { JMP_FRC_KHA, JMP_FRC_KHA};
        }
        else
        {
            jumpForce = new List<float>() { JMP_FRC_SCH, JMP_FRC_SCH , JMP_FRC_SCH };
        }

        objWStdRun.Init(forceRun, speedMaxRun);
        objWJmp.Init(jumpForce);

        // The static flag is cleared so a value left from earlier does not trigger ReInit on the
        // first frame.
        FlagReInit = false;
    }

    /// <summary>
    /// Reapplies the jump forces and clears the static flag; other code raises FlagReInit to
    /// request this.
    /// </summary>
    private void ReInit()
    {
        //ノーマル重力状態
        objWJmp.Init(jumpForce);

        FlagReInit = false;
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)
        {
            //更新処理の再初期化
            if (FlagReInit)
            {
                ReInit();
            }

            // 移動処理
            float inputX = 0;
            bool btnB = false;
            // BefChar skips all key handling; under FH only A is read, and only while FlagSetFH or
            // FlagEmptyFH is true.
            if (GameInfo.ControlTgt != GameInfo.CTgt.BefChar)
            {
                if (GameInfo.ControlTgt == GameInfo.CTgt.Char)
                {
                    WorkChar();
                    inputX = InfoKey.KeyLR;
                    btnB = InfoKey.OnBtnB;

                    if (TrbSt == Option.eTroubleshooter.sachi)
                    {
                        // For sachi, C works as a second jump button.
                        btnB = (InfoKey.OnBtnB || InfoKey.OnBtnC);
                    }
                }
                else if (GameInfo.ControlTgt == GameInfo.CTgt.FH)
                {
                    if (GameInfo.FlagSetFH || GameInfo.FlagEmptyFH)
                    {
                        CheckKeyInput(false);
                    }
                }
            }

            objWStdRun.WorkStdRun(inputX);
            ObjWJmp.eState stateJmp = objWJmp.WorkJmp(btnB);
            SetSE(stateJmp);
        }
    }

    private void WorkChar()
    {
        CheckKeyInput(true);
        if (GameInfo.State == GameInfo.States.Game
        && InfoKey.TimerNoKey >= TIME_EVTINT_WAIT + valTimerNoKeyRand)
        {
            InfoKey.ClearTimerNoKey();
            if (!objWJmp.flagAir)
            {
                valTimerNoKeyRand = Random.Range(0f, TIME_EVTINT_WAIT_ADDRAND);
                animator.SetInteger(AnmTrg.EvtInt, ANM_EVTINT_WAIT);
                animator.SetTrigger(AnmTrg.EvtTrigger);
            }
        }
    }

    private void CheckKeyInput(bool tgtChar)
    {
        //操作キャラ・FH変更 A
        if (InfoKey.OnBtnA)
        {
            // The blink plays only when switching away from a grounded character; the switch
            // itself happens in every case.
            if (GameInfo.ControlTgt == GameInfo.CTgt.Char && !objWJmp.flagAir)
            {
                animator.SetInteger(AnmTrg.EvtInt, ANM_EVTINT_CHANGE_FH); //瞬きでｷｬﾗｸﾀｰ切り替え演出
                animator.SetTrigger(AnmTrg.EvtTrigger);
            }
            GameInfo.ChangeControlTgt();
            scGameProc.PlaySE(SeCtrlForGP.SEs.ChangeCHFH);

            //カメラ初期化
            if (tgtChar)
            {
                scGameProc.SetCmrMode(CmrCtrl.CameraMode.Default);
            }
            else
            {
                scGameProc.SetCmrMode(CmrCtrl.CameraMode.PlayerZoom);
            }
        }

        if (GameInfo.ControlTgt == GameInfo.CTgt.Char && InfoKey.OnBtnC
        && TrbSt == Option.eTroubleshooter.kyoha)
        {
            //キョーハ特別処理
            if (scCharKha.TrwNgam())
            {
                scGameProc.PlaySE(SeCtrlForGP.SEs.Swing01);
            }
        }
    }

    /// <summary>
    /// プレイヤーアクション時のSE出力
    /// </summary>
    private void SetSE(ObjWJmp.eState st)
    {
        // Take-off and the double jump share one sound; landing has its own.
        if (st == ObjWJmp.eState.takeOff || st == ObjWJmp.eState.WJump)
        {
            scGameProc.PlaySE(SeCtrlForGP.SEs.Jump01);
        }
        else if (st == ObjWJmp.eState.landing)
        {
            scGameProc.PlaySE(SeCtrlForGP.SEs.Jump02);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only Efc-tagged triggers whose ObjEfc is one of the three danger kinds cause a miss; the
        // hit sound is given the parent transform.
        if (other.tag == NameTag.Efc)
        {
            ObjEfc scObjEfc = other.gameObject.GetComponent<ObjEfc>();
            if (scObjEfc != null)
            {
                if (scObjEfc.GetKind() == ObjEfc.eKind.Danger
                ||  scObjEfc.GetKind() == ObjEfc.eKind.AtkE
                ||  scObjEfc.GetKind() == ObjEfc.eKind.AtkE_penet)
                {
                    GameInfo.SetStateMiss();
                    scObjEfc.SetHitSE(transform.parent);
                }
            }
        }
    }
}
