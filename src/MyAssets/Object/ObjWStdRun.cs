/*
 * Horizontal running for a character, called each frame through WorkStdRun with the left/right
 * input, which is compared exactly against 1 and -1. Force is applied at most once per
 * World.TIME_LOW_FPS interval. It pushes toward the input below SpeedMaxRun and brakes above 1.25
 * times it. Every frame, velocity against the input is zeroed. With no input, velocity is zeroed
 * too, except in the air under FH control. It also sets facing in ObjData and drives the run and
 * stop animations.
 */
using UnityEngine;

public class ObjWStdRun : MonoBehaviour
{
    //* player系暇定のもの

    //***********************************************************
    //* GameObject:LL,HH、Boss、雑魚type0に貼り付けによる使用
    //* キーの右左が押された場合に、左右に移動する
    //***********************************************************  
    private Rigidbody2D rigid2D;
    private Animator    animator;
    private ObjData     objData;
    private ObjWJmp     objWJmp;
    /// <summary>
    /// Raw run force. The ForceRun getter passes it through World.GetBoostFPSVal on every read.
    /// </summary>
    [SerializeField]    private float ForceRunEnt;
    private bool        flagInit;
    private Vector2     posInit;
    private bool        flagRun;
    private float       timerCycle;
    /// <summary>
    /// Starts true so the first WorkStdRun call can push without waiting a full cycle.
    /// </summary>
    private bool        flagCycle = true;

    //public メンバ
    public  bool        existAnmRun;
    public  bool        existAnmStp;   

    public bool ExistAnmStp { get { return existAnmStp; } }
    public  float ForceRun { get { return World.GetBoostFPSVal(ForceRunEnt); } private set { ForceRunEnt = value; } }
    public  float SpeedMaxRun { get; private set; }

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    public void Init(float _forceRun, float _speedMaxRun)
    {
        // load
        rigid2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        objData = GetComponent<ObjData>();
        // ObjWJmp is not part of the check below. It is read only when there is no left/right
        // input while control is on FH.
        objWJmp = GetComponent<ObjWJmp>();

        // init
        posInit = new Vector2(transform.position.x, transform.position.y);
        // Speeds are stored even when the component check fails and flagInit stays false.
        SetRunSpeed(_forceRun, _speedMaxRun);

        // check
        if (rigid2D != null && animator != null && objData != null)
        {
            flagInit = true;
        }
    }

    //-----------------------------------------
    // 速度設定
    //-----------------------------------------
    public void SetRunSpeed(float _forceRun, float _speedMaxRun)
    {
        ForceRun = _forceRun;
        SpeedMaxRun = _speedMaxRun;
    }

    //-----------------------------------------
    // 左右移動
    //-----------------------------------------
    public void WorkStdRun(float keyLR)
    {
        if (flagInit)
        {
            // CheckCycle runs first so the force step below sees this frame's cycle flag.
            CheckCycle();
            WorkStdRunLocal(keyLR);
        }
    }

    //------------------------------------
    // ↓実処理
    //------------------------------------
    private void WorkStdRunLocal(float keyLR)
    {
        float speedAbs;

        speedAbs = Mathf.Abs(rigid2D.velocity.x);

        // Throttles force to one push per cycle. At frame rates above one per interval, several
        // frames pass between pushes.
        if (flagCycle)
        {
            flagCycle = false;
            
            // 速度制限内
            if (speedAbs < SpeedMaxRun)
            {
                // A keyLR of 0 adds no force. speedAbs is re-read and capped at SpeedMaxRun for
                // the stop-animation check below.
                rigid2D.AddForce(new Vector2(keyLR * ForceRun, 0));
                speedAbs = Mathf.Abs(rigid2D.velocity.x);

                // 最高速度超え対応
                if (speedAbs > SpeedMaxRun)
                {
                    speedAbs = SpeedMaxRun;
                }
            }
            // 速度制限より速い場合
            else if (speedAbs > SpeedMaxRun * 1.25f)
            {
                float fForce;
                int dir;

                // Braking starts only above 1.25 times the limit. With SpeedMaxRun 8 that is over
                // 10, and speeds from 8 to 10 get neither push nor brake. The brake force is the
                // boosted current speed, applied against the current direction.
                fForce = World.GetBoostFPSVal(speedAbs);
                dir = 1;
                if (rigid2D.velocity.x < 0)
                {
                    dir = -1;
                }

                rigid2D.AddForce(new Vector2(dir * -fForce, 0));
            }
        }

        // 入力と反対方向の速度を削除
        if (keyLR == 1f)
        {
            // right
            if (rigid2D.velocity.x < 0)
            {
                // Reversing the input removes old-direction speed at once instead of letting force
                // turn the character around.
                rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
            }
        }
        else if (keyLR == -1f)
        {
            // left
            if (rigid2D.velocity.x > 0)
            {
                rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
            }
        }
        // 空中制御対応の場合、地上時のみ速度を0にする
        else if (GameInfo.ControlTgt != GameInfo.CTgt.FH || !objWJmp.flagAir)
        {
            // Any keyLR other than exactly 1 or -1, including values such as 0.5, lands here. It
            // zeroes horizontal speed unless control is on FH and the character is airborne.
            rigid2D.velocity = new Vector2(0, rigid2D.velocity.y);
        }

        // anm
        if (keyLR != 0)
        {
            // right
            if (keyLR == 1f)
            {
                // Run state and animation are set when starting to run or when turning around.
                // Holding the same direction leaves them alone.
                if ((objData.FlagLR == ObjData.FLAG_RIGHT && flagRun == false) || objData.FlagLR == ObjData.FLAG_LEFT)
                {
                    flagRun = true;
                    objData.SetFlagLeft(false);

                    if (existAnmRun)
                    {
                        animator.SetBool(AnmTrg.RunFlag, true);
                    }
                }

            }
            // left
            else
            {
                if ((objData.FlagLR == ObjData.FLAG_LEFT && flagRun == false) || objData.FlagLR == ObjData.FLAG_RIGHT)
                {
                    flagRun = true;
                    objData.SetFlagLeft(true);

                    if (existAnmRun)
                    {
                        animator.SetBool(AnmTrg.RunFlag, true);
                    }
                }
            }
        }
        else
        {
            // anm
            if (flagRun)
            {
                flagRun = false;
                animator.SetBool(AnmTrg.RunFlag, false);
                if (existAnmStp)
                {
                    // The stop trigger plays only when input is released above half the top speed,
                    // for example above 4 with SpeedMaxRun 8.
                    if (speedAbs > (SpeedMaxRun * 0.5f))
                    {
                        animator.SetTrigger(AnmTrg.StpTrigger);
                    }
                }
            }
        }
    }

    //-----------------------------------------
    // RunOff / キーを押していないにする
    //-----------------------------------------
    public void SetRunOff()
    {
        // Clears the run state without touching velocity or playing the stop animation.
        if (flagRun)
        {
            flagRun = false;

            if (existAnmRun)
            {
                animator.SetBool(AnmTrg.RunFlag, false);
            }
        }
    }

    //-----------------------------------------
    // 現在の速度を返す
    //-----------------------------------------
    public float GetRunSpeed()
    {
        return Mathf.Abs(rigid2D.velocity.x);
    }

    //-----------------------------
    // cycle
    //-----------------------------
    private void CheckCycle()
    {
        timerCycle += Time.deltaTime;
        // Subtracting the interval keeps leftover time. With a 0.05 s interval at 60 fps,
        // flagCycle is set on about every third frame.
        if (timerCycle >= World.TIME_LOW_FPS)
        {
            timerCycle -= World.TIME_LOW_FPS;
            flagCycle = true;
        }
    }
}
