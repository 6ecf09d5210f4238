/*
 * Drives a regular stage 2 UFO enemy whose behaviour is chosen by Type and dispatched each game
 * frame from Update. Normal and Gun UFOs patrol ±3 units around their spawn point, stepping down
 * and back up in a six-step cycle, and drop efcAtk01orSheep as an attack. Fall UFOs wait above the
 * player and slam down, and Sheep UFOs stay still. OnTriggerEnter2D lowers the inherited hp; at 0,
 * Update spawns the death effect, releases riding children through OffChildGo and destroys the
 * UFO, leaving a goal behind for the Sheep type.
 */
using UnityEngine;

public class ufoCtrl : BaseEnemy
{
    public enum eType
    {
        Normal,		// 左右移動
        Sheep,
        Fall,		// 落下
        Gun         // 砲台
    }

    private enum eMoveKind
    {
        None,
        MoveL,
        MoveR,
        MoveU,
        MoveD
    }

    public eType Type;		// UFOの種類
    /// <summary>
    /// Used as the attack shot for Normal and Gun UFOs, and as the goal object left behind when a
    /// Sheep UFO dies.
    /// </summary>
    public GameObject efcAtk01orSheep;

    private Transform tfPL;
    private eMoveKind moveKind;
    /// <summary>
    /// Horizontal direction to resume once a vertical step finishes.
    /// </summary>
    private eMoveKind moveKindNext;
    /// <summary>
    /// Step counter 0 to 5 for the patrol; its value after each edge picks the vertical target, as
    /// traced in WorkEnmAINormal.
    /// </summary>
    int moveSEC;
    /// <summary>
    /// Spawn position; the patrol range and the vertical steps are measured from it.
    /// </summary>
    Vector2 posInit;

    private static readonly float HP_MAX = 100.0f,
                                    COEF_MOVE01 = 0.9f,
                                    COEF_MOVE03 = 2.5f,
                                    POSY_BTM_03 = -2.15f,
                                    POSY_TOP_03 = 1.5f,
                                    OFFSET_Y_EFC_ATK = -0.8f,
                                    OFFSET_Y_SHEEP = -0.27f,
                                    POSADD_SEEK_X = 0.65f;
    /// <summary>
    /// Shared by the Normal/Gun attack cooldown and the Fall rest pause, and counted down at the
    /// end of Update.
    /// </summary>
    private float timerWait;

    void Start()
    {
        // hp is inherited, and Init sets it from HP_MAX.
        Init(HP_MAX);
        posInit = new Vector2(transform.position.x, transform.position.y);
        if (Type == eType.Normal || Type == eType.Gun)		// 左右
        {
            moveKind = eMoveKind.MoveR;
        }
        else if (Type == eType.Sheep)
        {
        }
        else if (Type == eType.Fall)	//　落下
        {
            // Fall UFOs need the player transform to decide when to drop; it is fetched only when
            // an ObjPLSeek component is present.
            moveKind = eMoveKind.None;
            ObjPLSeek myObjPLSeek = GetComponent<ObjPLSeek>();
            if (myObjPLSeek != null)
            {
                tfPL = myObjPLSeek.GetPlayerTF();
            }
        }
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)     // ゲーム中
        {
            if (Type == eType.Normal || Type == eType.Gun)		// 左右
            {
                WorkEnmAINormal();
            }
            else if (Type == eType.Sheep)	// idle
            {
                WorkEnmAISheep();
            }
            else if (Type == eType.Fall)	// 落下
            {
                WorkEnmAIFall();
            }
            // Checked after the AI, so damage from trigger callbacks since the last frame ends the
            // UFO in this frame.
            if (hp <= 0)
            {
                if (Type == eType.Sheep)
                {
                    // A Sheep UFO leaves efcAtk01orSheep 0.27 below its centre and registers it
                    // with GameProc as the goal.
                    GameObject goEfc = Instantiate(efcAtk01orSheep, transform.parent);
                    goEfc.transform.position = new Vector3(transform.position.x, transform.position.y + OFFSET_Y_SHEEP, transform.position.z);
                    GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>().SetGoGoal(goEfc);
                }
                Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>().Init(transform.position);
                // Children are released first because DestroyImmediate takes them down together
                // with the UFO.
                OffChildGo();
                DestroyImmediate(gameObject);
            }
            if (timerWait > 0.0f)
            {
                timerWait -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Horizontal runs go at 0.9 units/s between posInit.x ± 3, and at each edge moveSEC picks a
    /// vertical step before the run back. Starting from moveSEC 0, the edges give: down to
    /// posInit.y - 0.5 (moveSEC 1), down to -1.0 (2), down to -1.5 (3), up to -1.0 (4), up to -0.5
    /// (5), then back to posInit.y as moveSEC wraps to 0. The UFO thus descends a staircase and
    /// climbs it again.
    /// </summary>
    void WorkEnmAINormal()
    {
        if (moveKind == eMoveKind.MoveR)
        {
            float coefAddX = (Time.deltaTime * COEF_MOVE01);
            transform.position = new Vector3(transform.position.x + coefAddX, transform.position.y, transform.position.z);
            if (transform.position.x > (posInit.x + 3.0f))
            {
                moveKindNext = eMoveKind.MoveL;
                if (moveSEC >= 0 && moveSEC <= 2)
                {
                    moveKind = eMoveKind.MoveD;
                }
                else
                {
                    moveKind = eMoveKind.MoveU;
                }
                // Wrapping right after the increment keeps the down/up choice within 0 to 5.
                moveSEC++;
                if (moveSEC > 5)
                {
                    moveSEC = 0;
                }
            }
        }
        else if (moveKind == eMoveKind.MoveL)
        {
            float coefSubX = (Time.deltaTime * COEF_MOVE01);
            transform.position = new Vector3(transform.position.x - coefSubX, transform.position.y, transform.position.z);
            if (transform.position.x < (posInit.x - 3.0f))
            {
                moveKindNext = eMoveKind.MoveR;
                if (moveSEC >= 0 && moveSEC <= 2)
                {
                    moveKind = eMoveKind.MoveD;
                }
                else
                {
                    moveKind = eMoveKind.MoveU;
                }
                moveSEC++;
            }
            // In the MoveL branch this wrap check runs every frame, not only at the edge; either
            // way 6 becomes 0 before the next edge.
            if (moveSEC > 5)
            {
                moveSEC = 0;
            }
        }
        else if (moveKind == eMoveKind.MoveD)
        {
            // moveSEC was already incremented at the edge, so descents end 0.5, 1.0 and 1.5 below
            // posInit.y for moveSEC 1, 2 and 3.
            float coefSubY = (Time.deltaTime * COEF_MOVE01);
            transform.position = new Vector3(transform.position.x, transform.position.y - coefSubY, transform.position.z);
            // 下がっていく値を調整
            if (transform.position.y < (posInit.y - (0.5f * moveSEC)))
            {
                moveKind = moveKindNext;
            }
        }
        else if (moveKind == eMoveKind.MoveU)
        {
            float coefAddY = (Time.deltaTime * COEF_MOVE01);
            transform.position = new Vector3(transform.position.x, transform.position.y + coefAddY, transform.position.z);
            // 下がっていた位置まで戻ったら左右移動
            int posAddUp = 0;
            // Rise targets: moveSEC 4 stops 1.0 below posInit.y, 5 stops 0.5 below, and 0 (after
            // the wrap) returns to posInit.y itself.
            switch (moveSEC)
            {
                case 4: posAddUp = 2; break;
                case 5: posAddUp = 1; break;
            }
            if (transform.position.y > (posInit.y - (0.5f * posAddUp)))
            {
                moveKind = moveKindNext;
            }
        }
        // Attacks happen only while the inherited states is eStates.Normal.
        if (states == eStates.Normal)
        {
            if (Type == eType.Gun)
            {
                if (timerWait <= 0.0f)
                {
                    WorkAtk01();
                    // Gun UFOs fire every 0.75 s, overriding the 2 to 4 s that WorkAtk01 sets.
                    timerWait = 0.75f;
                }
            }
            else
            {
                if (timerWait <= 0.0f)
                {
                    // Range(0, 100) returns 0 to 99, so only 91 to 99 fire, 9 in 100 per check. A
                    // miss waits 2 to 4 s, and a shot also waits 2 to 4 s through WorkAtk01.
                    int rndNum = Random.Range(0, 100);
                    if (rndNum > 90)
                    {
                        WorkAtk01();
                    }
                    else
                    {
                        timerWait = Random.Range(2.0f, 4.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sheep UFOs neither move nor attack; only their death is handled, in Update.
    /// </summary>
    void WorkEnmAISheep()
    {

    }

    // 落下
    void WorkEnmAIFall()
    {
        // Fall UFOs idle until the player is below and strictly within POSADD_SEEK_X (0.65)
        // horizontally; a UFO at x 1.0 triggers for a player x between 0.35 and 1.65.
        if(moveKind == eMoveKind.None)
        {
            if (transform.position.y > tfPL.position.y 
                && (transform.position.x + POSADD_SEEK_X) > tfPL.position.x
                && (transform.position.x - POSADD_SEEK_X) < tfPL.position.x)
            {
                moveKind = eMoveKind.MoveD;
                animator.SetInteger(AnmTrg.AtkInt, 1);
                animator.SetTrigger(AnmTrg.AtkTrigger);
            }
        }
        else
        {
            if (moveKind == eMoveKind.MoveD)
            {
                // The drop runs at 2.5 units/s and is clamped at POSY_BTM_03 (-2.15), where attack
                // animation 2 plays and a 0.5 s rest starts.
                float coefSubY = (Time.deltaTime * COEF_MOVE03);
                float posY = (transform.position.y - coefSubY);
                if (posY <= POSY_BTM_03)
                {
                    posY = POSY_BTM_03;
                    moveKind = eMoveKind.MoveU;
                    animator.SetInteger(AnmTrg.AtkInt, 2);
                    animator.SetTrigger(AnmTrg.AtkTrigger);
                    timerWait = 0.5f;
                }
                transform.position = new Vector3(transform.position.x, posY, transform.position.z);
            }
            else if (moveKind == eMoveKind.MoveU)
            {
                if(timerWait <= 0.0f)
                {
                    // The rise runs at 0.75 units/s (2.5 × 0.3) up to POSY_TOP_03 (1.5), which
                    // need not be the spawn height, and the UFO is then ready to drop again.
                    float coefAddY = (Time.deltaTime * COEF_MOVE03);
                    float posY = (transform.position.y + coefAddY * 0.3f);
                    if (posY >= POSY_TOP_03)
                    {
                        posY = POSY_TOP_03;
                        moveKind = eMoveKind.None;
                    }
                    transform.position = new Vector3(transform.position.x, posY, transform.position.z);
                }
            }
        }

    }

    // 攻撃
    void WorkAtk01()
    {
        // Attack animation 0, then a shot spawned 0.8 below the UFO under the same parent, then a
        // 2 to 4 s cooldown.
        animator.SetInteger(AnmTrg.AtkInt, 0);
        animator.SetTrigger(AnmTrg.AtkTrigger);
        GameObject goEfc = Instantiate(efcAtk01orSheep, transform.parent);
        goEfc.transform.position = new Vector3(transform.position.x, transform.position.y + OFFSET_Y_EFC_ATK, transform.position.z);
        timerWait = Random.Range(2.0f, 4.0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only Danger and AtkP effects deal GetPower damage and cause the shake; any one-shot
        // effect is destroyed on contact whatever its kind.
        bool flagHit = false;
        // タグは "efc" のみ判定する
        if (other.tag == NameTag.Efc)
        {
            ObjEfc scObjEfc = other.gameObject.GetComponent<ObjEfc>();
            if (scObjEfc != null)
            {
                if (scObjEfc.GetKind() == ObjEfc.eKind.Danger || scObjEfc.GetKind() == ObjEfc.eKind.AtkP)
                {
                    hp -= scObjEfc.GetPower();
                    scObjEfc.SetHitSE(transform.parent);
                    flagHit = true;
                }
                if(scObjEfc.FlagOneShot == true)
                {
                    Destroy(other.gameObject);
                }
            }
        }

        if(flagHit == true)
        {
            SetShake(ObjShake.Impacts.low);
        }
    }

    // 子の画像を非表示に
    private void OffChildGo()
    {
        // Each child tagged stepMove, Player or goal gets its ExitStepMove call, and the player's
        // version receives this UFO's name; ?. skips a child without that component, and children
        // with other tags are left as they are.
        foreach (Transform child in transform)
        {
            GameObject goChild = child.gameObject;
            if (goChild.tag == NameTag.stepMove)// 足場
            {
                goChild.GetComponent<ObjSptStepMove>()?.ExitStepMove();
            }
            else if (goChild.tag == NameTag.Player)// プレイヤー
            {
                goChild.GetComponent<ObjWJmp>()?.ExitStepMove(gameObject.name);
            }
            else if (goChild.tag == NameTag.goal)
            {
                goChild.GetComponent<ObjOnStepMove>()?.ExitStepMove();
            }
        }
    }
}
