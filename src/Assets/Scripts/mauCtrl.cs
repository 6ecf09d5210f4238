/*
 * Runs a boss encounter. After a short intro the boss patrols, and each stomp landed outside its
 * attack advances a phase counter that moves it to a new spot with new movement rules. When the
 * counter passes the last phase, the boss is replaced by a sheep that is set as the goal. In the
 * Game state, Update dispatches on mode each frame. A single countdown, timerAction, is shared by
 * the intro, the post-hit delay, the attack steps and the post-attack wait. OnTriggerEnter2D only
 * sets flagDmg and the timer; the per-mode methods perform the phase change once the timer runs
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using static ObjEfc;
using static ObjShake;

public class mauCtrl : MonoBehaviour
{
    /// <summary>
    /// Patrol speed in units per second for modes 1 and 2; mode 3 uses COEF_MOVE_LAST, and
    /// COEF_MOVE_ATK is the vertical speed of the dive and of the climb back.
    /// </summary>
    private static readonly float COEF_MOVE     = 1f;
    private static readonly float COEF_MOVE_LAST = 1.25f;
    private static readonly float COEF_MOVE_ATK = 2f;
    /// <summary>
    /// Patrol half-width: mode 1 reverses above 5.0 and below 0, mode 2 uses 2.5 and -5.5, and mode
    /// 3 uses plus and minus 4.5.
    /// </summary>
    private static readonly float POS_MOVEMAX   = 4.5f;

    /// <summary>
    /// Attack step durations in seconds, loaded into timerAction by WorkAtk: windup 0.817, dive 0.8
    /// (1.6 units down at COEF_MOVE_ATK), recovery 0.217, then 1.5 of waiting after the climb.
    /// </summary>
    private static readonly float TIME_ANM_ATK_A = 0.817f;
    private static readonly float TIME_ANM_ATK_C = 0.217f;
    private static readonly float TIME_DO_ATK = 0.8f;
    private static readonly float TIME_WAIT_AFTATK = 1.5f;

    /// <summary>
    /// Home position indexed by mode: entry 0 is never read, entry 1 is the start point, and
    /// entries 2 and 3 are where the boss reappears after the first and second counted hits. Their
    /// y is the height that the attack climbs back to.
    /// </summary>
    private static readonly List<Vector2> listPosMode =
        new() {
            Vector2.zero,
            new Vector2(7.3f, -2f),
            new Vector2(-POS_MOVEMAX, 0f),
            new Vector2(+POS_MOVEMAX - 0.5f, 2f)
        };

    public GameObject seHitJump;
    public GameObject seDmg01;
    public GameObject AtkEfc;
    public GameObject Sheep;
    public GameObject goEfcDnf;
    public GameObject piMau;

    private ObjShake scObjShake;
    private ObjPLSeek myObjPLSeek;
    private Animator animator;
    private eAction nowAction;
    /// <summary>
    /// 0 is the intro, 1 to 3 are fighting phases, and any larger value takes the defeat branch in
    /// Update.
    /// </summary>
    private int mode;
    private float timerAction;
    private bool flagPiShake;
    /// <summary>
    /// Set by a counted hit and cleared only when the phase change lands on mode 3 or lower, so
    /// after the final hit it stays set while mode reaches 4.
    /// </summary>
    private bool flagDmg;

    void Start()
    {
        scObjShake = Camera.main.GetComponent<ObjShake>();
        animator = GetComponent<Animator>();
        myObjPLSeek = GetComponent<ObjPLSeek>();

        // Placed at the mode 1 home point (7.3, -2) already during the intro.
        transform.position = new Vector3(
            listPosMode[1].x, listPosMode[1].y, transform.position.z);
        AtkEfc.SetActive(false);

        Instantiate(piMau, transform.parent);
        // Intro length; WorkEnmAI00 shakes the camera once at 0.2 s remaining and enters mode 1 at
        // zero.
        timerAction = 1.4f;
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)
        {
            if (mode == 0)
            {
                WorkEnmAI00();
            }
            else if (mode == 1)
            {
                WorkEnmAI01();
            }
            else if (mode == 2 || mode == 3)
            {
                WorkEnmAI02();
            }
            else
            {
                // Mode 4 or above: switch the music, leave a sheep at the boss's position as the
                // goal, play the effect and remove the boss at once.
                var gameProc = GameObject.FindGameObjectWithTag(NameTag.GameController)
                    .GetComponent<GameProc>();
                gameProc.StartBGMNormal(GameInfo.SNum.Stage1);
                var goSheep = Instantiate(Sheep, transform.parent);
                goSheep.transform.position = transform.position;
                gameProc.SetGoGoal(goSheep);
                Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>()
                    .Init(transform.position);
                DestroyImmediate(gameObject);
            }
        }

        // The countdown keeps running outside the Game state and stops at or just below zero,
        // which is why every consumer tests for <= 0.
        if (timerAction > 0f)
        {
            timerAction -= Time.deltaTime;
        }
    }

    private void WorkEnmAI00()
    {
        if (timerAction <= 0f)
        {
            mode++;
            // Starts leftward from x = 7.3, which is already past the 5.0 limit of WorkEnmAI01.
            nowAction = eAction.moveL;
        }
        else if (!flagPiShake && timerAction <= 0.2f)
        {
            flagPiShake = true;
            scObjShake.DamageShake(Impacts.high);
        }
    }

    private void WorkEnmAI01()
    {
        // After a counted hit the boss holds still until the 0.25 s delay ends, then moves to the
        // next home point with an effect.
        if (flagDmg)
        {
            if (timerAction <= 0f)
            {
                mode++;
                transform.position = new Vector3(
                    listPosMode[mode].x, listPosMode[mode].y, transform.position.z);
                Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>()
                    .Init(transform.position);
    
                flagDmg = false;
            }
        }
        else
        {
            // 通常の左右移動
            if (transform.position.x > (POS_MOVEMAX + 0.5f))
            {
                nowAction = eAction.moveL;
            }
            else if (transform.position.x < 0f)
            {
                nowAction = eAction.moveR;
            }

            // At 60 fps deltaTime is about 0.0167, so the boss moves about 0.017 units per frame,
            // one unit per second.
            var movedVal = Time.deltaTime * COEF_MOVE;
            if (nowAction == eAction.moveL)
            {
                movedVal = -movedVal;
            }
            transform.position = new Vector3(
                transform.position.x + movedVal, transform.position.y, transform.position.z);
            
        }
    }

    private void WorkEnmAI02()
    {
        if (flagDmg)
        {
            if (timerAction <= 0f)
            {
                mode++;
                // Incrementing from mode 3 gives 4, which has no entry in listPosMode; this branch
                // is then skipped, and Update's defeat path runs on the next frame.
                if (mode <= 3)
                {
                    transform.position = new Vector3(
                        listPosMode[mode].x, listPosMode[mode].y, transform.position.z);
                    Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>()
                        .Init(transform.position);

                    flagDmg = false;
                }
            }
        }
        else
        {
            if (CheckAtkNow())
            {
                WorkAtk();
            }
            else
            {
                // 通常の左右移動
                if (nowAction == eAction.moveL || nowAction == eAction.moveR)
                {
                    if (mode == 2)
                    {
                        WorkMove1();
                    }
                    else
                    {
                        WorkMove2();
                    }
                }
                else
                {
                    if (timerAction <= 0f)
                    {
                        if (myObjPLSeek.GetPLPos().x > transform.position.x)
                        {
                            nowAction = eAction.moveR;
                        }
                        else
                        {
                            nowAction = eAction.moveL;
                        }
                    }
                }
                // Runs on every non-attacking frame, including the frame in which a direction was
                // just chosen, so atkA can replace that direction at once.
                CheckAtk();
            }
        }
    }

    /// <summary>
    /// Mode 2 patrol between x = -5.5 and 2.5 at one unit per second; the limits only force a
    /// direction, so a boss placed beyond one is walked back in.
    /// </summary>
    private void WorkMove1()
    {
        if (transform.position.x > (2.5f))
        {
            nowAction = eAction.moveL;
        }
        else if (transform.position.x < (-POS_MOVEMAX - 1f))
        {
            nowAction = eAction.moveR;
        }

        float movedVal = Time.deltaTime * COEF_MOVE;

        if (nowAction == eAction.moveL)
        {
            movedVal = -movedVal;
        }
        transform.position = new Vector3(
            transform.position.x + movedVal, transform.position.y, transform.position.z);
    }

    private void WorkMove2()
    {
        if (transform.position.x > (POS_MOVEMAX))
        {
            nowAction = eAction.moveL;
        }
        else if (transform.position.x < (-POS_MOVEMAX))
        {
            nowAction = eAction.moveR;
        }

        float movedVal;
        // Mode 3 patrols 25 percent faster, at 1.25 units per second.
        if (mode == 3)
        {
            movedVal = Time.deltaTime * COEF_MOVE_LAST;
        }
        else
        {
            movedVal = Time.deltaTime * COEF_MOVE;
        }

        if (nowAction == eAction.moveL)
        {
            movedVal = -movedVal;
        }
        transform.position = new Vector3(
            transform.position.x + movedVal, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Advances one attack step per call, atkA through atkE and then wait. Each step's timerAction
    /// is set in the frame the step is entered, so its duration counts from there.
    /// </summary>
    private void WorkAtk()
    {
        if (nowAction == eAction.atkA)
        {
            animator.SetInteger(AnmTrg.AtkInt, 0);
            animator.SetTrigger(AnmTrg.AtkTrigger);
            timerAction = TIME_ANM_ATK_A;
            nowAction = eAction.atkB;
        }
        else if (nowAction == eAction.atkB)
        {
            if (timerAction <= 0f)
            {
                timerAction = TIME_DO_ATK;
                nowAction = eAction.atkC;
                // The attack effect is active only during the dive.
                AtkEfc.SetActive(true);
            }
        }
        else if (nowAction == eAction.atkC)
        {
            float movedVal = Time.deltaTime * -COEF_MOVE_ATK;

            transform.position = new Vector3(
                transform.position.x, transform.position.y + movedVal , transform.position.z);

            if (timerAction <= 0f)
            {
                animator.SetInteger(AnmTrg.AtkInt, 1);
                animator.SetTrigger(AnmTrg.AtkTrigger);
                timerAction = TIME_ANM_ATK_C;
                nowAction = eAction.atkD;
                AtkEfc.SetActive(false);
            }
        }
        else if (nowAction == eAction.atkD)
        {
            if (timerAction <= 0f)
            {
                nowAction = eAction.atkE;
            }
        }
        else
        {
            // Climbs at 2 units per second back to the current mode's home y, then snaps to it
            // exactly to remove the last frame's overshoot.
            if (transform.position.y < listPosMode[mode].y)
            {
                float movedVal = Time.deltaTime * COEF_MOVE_ATK;
                transform.position = new Vector3(
                    transform.position.x, transform.position.y + movedVal, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(
                    transform.position.x, listPosMode[mode].y, transform.position.z);

                timerAction = TIME_WAIT_AFTATK;
                nowAction = eAction.wait;
            }
        }
    }

    private bool CheckAtk()
    {
        bool flag = false;

        // Requires timerAction to be spent, so the 1.5 s wait after an attack also blocks the next
        // one.
        if (timerAction <= 0f 
            && myObjPLSeek.CheckPlayerFind(new Vector2(0.1f, 2.3f)))
        {
            nowAction = eAction.atkA;
            flag = true;
        }

        return flag;
    }

    private bool CheckAtkNow()
    {
        bool flag = false;

        // Any of the five attack steps counts; wait and the two move actions do not.
        if (nowAction == eAction.atkA 
            || nowAction == eAction.atkB
            || nowAction == eAction.atkC
            || nowAction == eAction.atkD
            || nowAction == eAction.atkE)
        {
            flag = true;
        }

        return flag;
    }

    private enum eAction{ moveL, moveR, atkA, atkB, atkC, atkD, atkE, wait };

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == NameTag.hitJump)
        {
            if (other.gameObject.TryGetComponent(out HitJumpProc theProc))
            {
                theProc.SetEnmJump();
            }

            // Stomps during an attack or during the intro only bounce the player with the plain
            // stomp sound and do not count as hits.
            if (CheckAtkNow() || mode == 0)
            {
                Instantiate(seHitJump, transform.parent);
            }
            else
            {
                Instantiate(seDmg01, transform.parent);

                animator.SetTrigger(AnmTrg.DmgTrigger);

                // カメラ揺れ
                scObjShake.DamageShake(Impacts.mid);
                Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>()
                    .Init(transform.position);

                // 停止
                var objHitStop = GetComponent<ObjHitStop>();
                objHitStop.SetHitStop(0.15f);

                // A second stomp within the 0.25 s window restarts the delay but still advances
                // mode only once.
                timerAction = 0.25f;
                flagDmg = true;
            }
        }
    }
}
