/*
 * Controls a jumping enemy built on BaseEnemy. Each frame in the Game state it runs a small AI
 * that usually starts a three-step jump attack when the player is in range. Once BaseEnemy's
 * damage handling has taken hp to zero or below, it removes itself with an effect. timerWait
 * throttles the AI in the Normal state, while timerAtk times the attack from its first step.
 */
using UnityEngine;
using static ObjEfc;
using static ObjShake;

public class okmCtrl : BaseEnemy
{
    /// <summary>
    /// With BaseEnemy's stomp damage of 10, three stomps defeat it.
    /// </summary>
    private static readonly float HP_MAX = 30f;

    private static readonly Vector2 V2_JMP_FRC = new Vector2(3f, 6f);
    private static readonly Vector2 DIST_ATK = new Vector2(2.9f, 1.5f);

    private static readonly Vector2 OFFSET_EFC_ATK = new Vector2(0.04f, -0.38f);

    public GameObject efcOkmAtk;
    public GameObject goHitJumpEnm;
    public GameObject goSdw;

    private HitJumpProc hitJumpProc;
    private Rigidbody2D r2d;
    private GameObject goEfc;
    private eStatesAtk statesAtk;

    private float timerWait;
    private float timerAtk;

    public bool flagAir { get; private set; }

    private enum eStatesAtk
    {
        None, Set, Jump
    }

    void Start()
    {
        Init(HP_MAX);
        hitJumpProc = goHitJumpEnm.GetComponent<HitJumpProc>();
        r2d = GetComponent<Rigidbody2D>();

        hitJumpProc.Init(gameObject, 4f);
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)
        {
            WorkEnmAI();

            if (hp <= 0f)
            {
                Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>()
                    .Init(transform.position);
                DestroyImmediate(gameObject);
            }

            // Like the AI, timerWait only changes during the Game state.
            if (timerWait > 0f)
            {
                timerWait -= Time.deltaTime;
            }
        }
    }

    private bool CheckAtk()
    {
        return scObjPLSeek.CheckPlayerFind(DIST_ATK);
    }

    private void WorkEnmAI()
    {
        if (states == eStates.Normal)
        {
            if (timerWait <= 0f)
            {
                if (CheckAtk())
                {
                    // Random.Range with int arguments returns 0 to 99, so 69 of 100 checks attack.
                    // Otherwise the AI retries after 0.5 s, or after 0.1 s when no player is in
                    // range.
                    if (Random.Range(0, 100) > 30)
                    {
                        states = eStates.Attck;
                        statesAtk = eStatesAtk.None;

                        SetAtkDirec();
                        // Called at once so the windup animation starts in the frame the attack is
                        // chosen.
                        WorkAtk();
                    }
                    else
                    {
                        timerWait = 0.5f;
                    }
                }
                else
                {
                    timerWait = 0.1f;
                }
            }
        }
        else if (states == eStates.Attck)
        {
            WorkAtk();
        }
    }

    private void WorkAtk()
    {
        if (statesAtk == eStatesAtk.None)
        {
            timerAtk = 0f;

            animator.SetInteger(AnmTrg.AtkInt, 0);
            animator.SetTrigger(AnmTrg.AtkTrigger);
            statesAtk = eStatesAtk.Set;
        }
        else if (statesAtk == eStatesAtk.Set
            && timerAtk >= 0.5f)
        {
            animator.SetInteger(AnmTrg.AtkInt, 1);
            animator.SetTrigger(AnmTrg.AtkTrigger);

            float coefFwBw = (objData.FlagLR == ObjData.FLAG_LEFT ? -1f : 1f);

            float offsetX = OFFSET_EFC_ATK.x * coefFwBw;
            goEfc = Instantiate(efcOkmAtk, transform);
            goEfc.transform.position = new Vector3(
                transform.position.x + offsetX,
                transform.position.y + OFFSET_EFC_ATK.y,
                transform.position.z);
            r2d.velocity = new Vector2(V2_JMP_FRC.x * coefFwBw, V2_JMP_FRC.y);

            statesAtk = eStatesAtk.Jump;
        }
        else if (statesAtk == eStatesAtk.Jump)
        {
            bool flagLand = WorkJmpLocal();

            // Ends on landing or, failing that, 10 s after the windup began, since timerAtk is not
            // reset until the next attack; a 3 s cooldown follows.
            if (flagLand || timerAtk >= 10f)
            {
                animator.SetInteger(AnmTrg.AtkInt, 2);
                animator.SetTrigger(AnmTrg.AtkTrigger);
                DestroyImmediate(goEfc);
                states = eStates.Normal;
                timerWait = 3f;
            }
        }

        timerAtk += Time.deltaTime;
    }

    /// <summary>
    /// Turns toward the player, except that a left turn needs x &gt;= -4 and a right turn x &lt;=
    /// 4. For example, at x = -5 facing right with the player to the left, it keeps facing right
    /// and jumps away.
    /// </summary>
    private void SetAtkDirec()
    {
        bool flagPLLeft = scObjPLSeek.CheckPLLeft();
        float nowPosX = transform.position.x;

        if (flagPLLeft && objData.FlagLR == ObjData.FLAG_RIGHT && nowPosX >= -4f)
        {
            objData.SetTurn();
        }
        else if (!flagPLLeft && objData.FlagLR == ObjData.FLAG_LEFT && nowPosX <= 4f)
        {
            objData.SetTurn();
        }
    }

    /// <summary>
    /// A landing counts only after flagAir has been set, so the takeoff frame, while the enemy may
    /// still be on a step, is not taken as a landing; the shadow is hidden while airborne.
    /// </summary>
    private bool WorkJmpLocal()
    {
        bool flag = false;

        if (hitJumpProc.flagOnStep)
        {
            if (flagAir && hitJumpProc.flagHitFall)
            {
                flagAir = false;
                flag = true;
                goSdw.SetActive(true);
            }
        }
        else
        {
            if (!flagAir)
            {
                flagAir = true;
                goSdw.SetActive(false);
            }
        }

        return flag;
    }
}
