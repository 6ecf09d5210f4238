/*
 * Runs a multi-phase boss UFO as a state machine on mode, stepped once per frame from Update
 * during play and only after timerWait has run out. Phase 0 drops the UFO in and spawns six weapon
 * pods, and phase 1 sweeps sideways until every pod reports dead. Phase 2 dives, dashes to a wall
 * and climbs back while the stars and ground created in Start scroll down, then spawns four pods.
 * Phase 3 spins until those pods die, and phase 4 spins, bobs and needs three hits through
 * OnTriggerEnter2D. Past phase 4 the UFO is replaced by the Sheep goal, and each phase end sets
 * moveKind for the next phase's first movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class ufoBBCtrl : MonoBehaviour
{
    /// <summary>
    /// Movement sub-state inside the current phase; each phase reads only the values it or the
    /// previous phase set.
    /// </summary>
    private enum eMoveKind
    {
        None,
        MoveL,
        MoveR,
        MoveU,
        MoveD
    }

    public GameObject ufoWP;
    public GameObject goBGnd;
    public GameObject goStars01;
    public GameObject Sheep;
    public GameObject goEfcDnf;
    public GameObject seDmg;
    public GameObject piUfoBB;
    private ObjShake scObjShake;
    private ObjPLSeek scObjPLSeek;
    private Animator animator;
    private GameObject myGoBGnd;
    private GameObject myGoStars01;
    /// <summary>
    /// Phase index 0 to 4, handled by the WorkEnmAI methods; any higher value makes Update replace
    /// the UFO with the goal.
    /// </summary>
    int mode;
    private eMoveKind moveKind;
    /// <summary>
    /// Weapon pods currently parented to the UFO: six are added in phase 0 and four in phase 2, and
    /// the list is emptied once all of them report flagDead.
    /// </summary>
    private List<GameObject> listGoWp = new List<GameObject>();
    /// <summary>
    /// Direct hits still needed in phase 4; each consumed flagHit takes one, and reaching 0 ends
    /// the fight.
    /// </summary>
    private int countHit = 3;
    /// <summary>
    /// Set by OnTriggerEnter2D and consumed by WorkEnmAI04 on the next Update, so any number of
    /// hits between two frames counts as one.
    /// </summary>
    private bool flagHit;
    private static readonly float COEF_MOVE00 = 2.2f, 
                                COEF_MOVE01 = 0.9f, 
                                COEF_MOVE02 = 0.75f, 
                                COEF_MOVE04 = 0.72f, 
                                COEF_MOVE02_LR = 3.0f;
    private static readonly float POSY_3RD = 1.25f, 
                                POSY_STAR_1ST = 4.0f, 
                                POSY_GND_END = -6.8f;
    /// <summary>
    /// Pause given both to timerWait, which freezes all AI after a phase ends, and to timerWaitHit,
    /// which is the hit invulnerability in phase 4.
    /// </summary>
    private static readonly float TIME_WAIT_DMG = 1.0f;
    /// <summary>
    /// While positive, Update only counts it down and no AI runs; Start sets it to 1.5 s and each
    /// phase end sets it to TIME_WAIT_DMG.
    /// </summary>
    float timerWait;
    /// <summary>
    /// Phase 4 invulnerability: OnTriggerEnter2D ignores hits until it is 0 or below, and it is
    /// counted down only while mode is 4.
    /// </summary>
    float timerWaitHit;

    void Start()
    {
        // Shakes are played on the main camera, so it must carry an ObjShake; ObjPLSeek and
        // Animator are expected on this object.
        scObjShake = Camera.main.GetComponent<ObjShake>();
        scObjPLSeek = GetComponent<ObjPLSeek>();
        animator = GetComponent<Animator>();

        // Ground and stars are kept in fields because phase 2 scrolls them; the stars start at
        // POSY_STAR_1ST, above where phase 2 lets them settle.
        myGoBGnd = Instantiate(goBGnd, transform.parent);            // 地面
        myGoBGnd.transform.position = new Vector3(0.0f, -2.9f, 0.0f);
        myGoStars01 = Instantiate(goStars01, transform.parent);      // 星
        myGoStars01.transform.position = new Vector3(0.0f, POSY_STAR_1ST, 0.0f);
        Instantiate(piUfoBB, transform.parent);           // ヒット時のエフェクト
        timerWait = 1.5f;
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)     // ゲーム中
        {
            if (timerWait <= 0.0f)
            {
                if (mode == 0)
                {
                    WorkEnmAI00();
                }
                else if (mode == 1)
                {
                    WorkEnmAI01();
                }
                else if (mode == 2)
                {
                    WorkEnmAI02();
                }
                else if (mode == 3)
                {
                    WorkEnmAI03();
                }
                else if (mode == 4)
                {
                    WorkEnmAI04();
                    // This counts down after WorkEnmAI04, so a hit taken this frame starts its
                    // window at TIME_WAIT_DMG minus this frame's deltaTime.
                    if (timerWaitHit > 0.0f)
                    {
                        timerWaitHit -= Time.deltaTime;
                    }
                }
                else
                {
                    // Reached once mode passes 4 and the final TIME_WAIT_DMG pause is over: normal
                    // stage 2 music restarts, a Sheep is spawned at (0, -1.2) and handed to
                    // GameProc as the goal, and the UFO destroys itself, so this branch runs only
                    // once.
                    GameProc gameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();
                    gameProc.StartBGMNormal(GameInfo.SNum.Stage2);
                    GameObject goSheep = Instantiate(Sheep, transform.parent);
                    goSheep.transform.position = new Vector3(0.0f, -1.2f, 0.0f);
                    gameProc.SetGoGoal(goSheep);
                    Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>().Init(transform.position);
                    DestroyImmediate(gameObject);
                }
            }
            else
            {
                timerWait -= Time.deltaTime;
            }
        }
    }

    // 登場移動
    void WorkEnmAI00()
    {
        // Phase 0: descend at COEF_MOVE00 (2.2 units/s); the 1.01 threshold plus the snap to
        // exactly (0, 1, 0) keeps a large frame step from overshooting and centres the UFO
        // horizontally.
        Vector3 moveVec = new Vector3(0.0f, -Time.deltaTime * COEF_MOVE00, 0.0f);
        transform.position += moveVec;
        if (transform.position.y < 1.01f)
        {
            transform.position = new Vector3(0.0f, 1.0f, 0.0f);
            mode++;
            // ウェポンポッド生成
            listGoWp.Add(Instantiate(ufoWP, transform));
            // The pods are children of the UFO, so they move with it; they sit in a row 2.29 below
            // its centre, about 0.92 apart from x -2.29 to 2.3.
            listGoWp[0].transform.localPosition = new Vector3(-2.29f, -2.29f, 0.0f);
            listGoWp.Add(Instantiate(ufoWP, transform));
            listGoWp[1].transform.localPosition = new Vector3(-1.36f, -2.29f, 0.0f);
            listGoWp.Add(Instantiate(ufoWP, transform));
            listGoWp[2].transform.localPosition = new Vector3(-0.45f, -2.29f, 0.0f);
            listGoWp.Add(Instantiate(ufoWP, transform));
            listGoWp[3].transform.localPosition = new Vector3(0.46f, -2.29f, 0.0f);
            listGoWp.Add(Instantiate(ufoWP, transform));
            listGoWp[4].transform.localPosition = new Vector3(1.38f, -2.29f, 0.0f);
            listGoWp.Add(Instantiate(ufoWP, transform));
            listGoWp[5].transform.localPosition = new Vector3(2.3f, -2.29f, 0.0f);
            // Phase 1 starts by sweeping left.
            moveKind = eMoveKind.MoveL;
        }
    }

    /// <summary>
    /// Phase 1: sweep between x -3 and 3 at 0.9 units/s while polling the pods. When all have
    /// flagDead set, the UFO plays the damage reaction and pauses for TIME_WAIT_DMG. Its pods and
    /// their shots are then destroyed through ufoWPCtrl.Clear, and it enters phase 2 with a dive.
    /// The direction flips only after x has crossed ±3, so the sweep overshoots slightly.
    /// </summary>
    void WorkEnmAI01()
    {
        Vector3 moveVec;
        if (moveKind == eMoveKind.MoveL)
        {
            moveVec = new Vector3(-Time.deltaTime * COEF_MOVE01, 0.0f, 0.0f);
            transform.position += moveVec;
            if (transform.position.x < -3.0f)
            {
                moveKind = eMoveKind.MoveR;
            }
        }
        else if (moveKind == eMoveKind.MoveR)
        {
            moveVec = new Vector3((Time.deltaTime * COEF_MOVE01), 0.0f, 0.0f);
            transform.position += moveVec;
            if (transform.position.x > 3.0f)
            {
                moveKind = eMoveKind.MoveL;
            }
        }

        // Dead pods stay in the list until the whole group is cleared, so every pod is checked on
        // every frame.
        bool flagAllDead = true;
        foreach (GameObject goWp in listGoWp)
        {
            if (goWp.GetComponent<ufoWPCtrl>().flagDead == false) // ウェポンポッドが死んだかどうか
            {
                flagAllDead = false;
            }
        }
        if (flagAllDead == true)
        {
            scObjShake.DamageShake(ObjShake.Impacts.high);
            animator.SetTrigger(AnmTrg.DmgTrigger);
            timerWait = TIME_WAIT_DMG;
            Instantiate(seDmg, transform.parent);
            mode++;

            for (int i = 0; i < listGoWp.Count; i++)
            {
                ufoWPCtrl ctrl = listGoWp[i].GetComponent<ufoWPCtrl>();
                if (ctrl != null)
                {
                    ctrl.Clear();   // ウェポンポッドのCtrl
                }
            }
            // Phase 2 places its new pods through indices 0 to 3 and phase 3 polls the list, so
            // the destroyed pods must be gone from it first.
            listGoWp.Clear();
            // Phase 2 begins with a dive.
            moveKind = eMoveKind.MoveD;
            GetComponent<ObjHitStop>().SetHitStop(0.15f);
        }
    }

    /// <summary>
    /// Phase 2: dive from y 1.0 to below -3 at 0.75 units/s, about 5.3 s, then dash at 3.0 units/s
    /// toward the wall on the player's side until past x ±5. The UFO then returns to x 0 at twice
    /// that speed and climbs at 3.0 units/s to POSY_3RD, where it spawns four pods for phase 3.
    /// Every frame of this phase also scrolls the stars and the ground down.
    /// </summary>
    void WorkEnmAI02()
    {
        Vector3 moveVec;
        if (moveKind == eMoveKind.MoveD)
        {
            moveVec = new Vector3(0.0f, -Time.deltaTime * COEF_MOVE02, 0.0f);
            transform.position += moveVec;
            if (transform.position.y < -3.0f)
            {
                // A player exactly at x 0 counts as the right side.
                if (scObjPLSeek.GetPLPos().x < 0.0f)
                {
                    moveKind = eMoveKind.MoveL;
                }
                else
                {
                    moveKind = eMoveKind.MoveR;
                }
            }
        }
        else if (moveKind == eMoveKind.MoveL)
        {
            moveVec = new Vector3(-Time.deltaTime * COEF_MOVE02_LR, 0.0f, 0.0f);
            transform.position += moveVec;
            if (transform.position.x < -5.0f)
            {
                // The wall hit gets a mid shake before the return to the centre.
                scObjShake.DamageShake(ObjShake.Impacts.mid);
                moveKind = eMoveKind.None;
            }
        }
        else if (moveKind == eMoveKind.MoveR)
        {
            moveVec = new Vector3((Time.deltaTime * COEF_MOVE02_LR), 0.0f, 0.0f);
            transform.position += moveVec;
            if (transform.position.x > 5.0f)
            {
                scObjShake.DamageShake(ObjShake.Impacts.mid);
                moveKind = eMoveKind.None;
            }
        }
        else if (moveKind == eMoveKind.None)
        {
            // The speed is 6.0 units/s (3.0 × 2), signed toward x 0: after a left dash x is below
            // 0, so the UFO moves right.
            float movePosSubX = Time.deltaTime * COEF_MOVE02_LR * 2.0f;
            if (transform.position.x >= 0.0f)
            {
                movePosSubX = -movePosSubX;
            }
            moveVec = new Vector3(movePosSubX, 0.0f, 0.0f);
            transform.position += moveVec;
            // Snap once the step crosses 0 in the direction of travel; for example, from x 0.05 a
            // step of -0.1 lands on -0.05 and is put back to 0.
            if ((movePosSubX < 0.0f) && (transform.position.x <= 0.0f) || ((movePosSubX > 0.0f) && (transform.position.x >= 0.0f)))
            {
                transform.position = new Vector3(0.0f, transform.position.y, transform.position.z);
                moveKind = eMoveKind.MoveU;
            }
        }
        else if (moveKind == eMoveKind.MoveU)
        {
            moveVec = new Vector3(0.0f, (Time.deltaTime * COEF_MOVE02 * 4.0f), 0.0f);
            transform.position += moveVec;
            if (transform.position.y >= POSY_3RD)
            {
                // Stars are pinned at the UFO's new height; the scroll block below still moves
                // them one more step this frame, and after that they are no longer moved because
                // phase 2 has ended.
                myGoStars01.transform.position = new Vector3(0.0f, POSY_3RD, transform.position.z); // 星の位置を調整
                mode++;
                moveKind = eMoveKind.None;
                // ウェポンポッド生成
                listGoWp.Add(Instantiate(ufoWP, transform));
                // Four pods at the UFO's corners, about ±2.3 in x and -2.29 or 2.28 in y, so they
                // turn with it during the phase 3 spin.
                listGoWp[0].transform.localPosition = new Vector3(-2.29f, -2.29f, 0.0f);
                listGoWp.Add(Instantiate(ufoWP, transform));
                listGoWp[1].transform.localPosition = new Vector3(2.3f, -2.29f, 0.0f);
                listGoWp.Add(Instantiate(ufoWP, transform));
                listGoWp[2].transform.localPosition = new Vector3(-2.29f, 2.28f, 0.0f);
                listGoWp.Add(Instantiate(ufoWP, transform));
                listGoWp[3].transform.localPosition = new Vector3(2.29f, 2.28f, 0.0f);
            }
        }

        // 星の移動
        if (myGoStars01.transform.position.y > 0.0f)
        {
            // Stars scroll at the same 0.75 units/s as the dive; from 4.0 they reach 0 in about
            // 5.3 s and are clamped there with x reset to 0.
            float coefSubY = (Time.deltaTime * COEF_MOVE02);
            myGoStars01.transform.position = new Vector3(myGoStars01.transform.position.x, (myGoStars01.transform.position.y - coefSubY), myGoStars01.transform.position.z);
            if (myGoStars01.transform.position.y <= 0.0f)
            {
                myGoStars01.transform.position = new Vector3(0.0f, 0.0f, myGoStars01.transform.position.z);
            }
        }

        // The ground scrolls from -2.9 to POSY_GND_END (-6.8), 3.9 units or about 5.2 s, and is
        // then destroyed; the null check keeps the rest of this phase from touching it.
        if (myGoBGnd != null)
        {
            // 地平線の移動
            float coefSubY = (Time.deltaTime * COEF_MOVE02);
            myGoBGnd.transform.position = new Vector3(myGoBGnd.transform.position.x, (myGoBGnd.transform.position.y - coefSubY), myGoBGnd.transform.position.z);
            if (myGoBGnd.transform.position.y <= POSY_GND_END)
            {
                DestroyImmediate(myGoBGnd);
                myGoBGnd = null;
            }
        }
    }

    //　回転
    void WorkEnmAI03()
    {
        // Phase 3: spin at 14 degrees/s about the local z axis, with the four child pods turning
        // along. The all-dead handling matches phase 1, plus the setup for phase 4.
        transform.Rotate(new Vector3(0.0f, 0.0f, 14.0f) * Time.deltaTime, Space.Self);
        bool flagAllDead = true;
        foreach (GameObject goWp in listGoWp)
        {
            if (goWp.GetComponent<ufoWPCtrl>().flagDead == false) // ウェポンポッドが死んだかどうか
            {
                flagAllDead = false;
            }
        }
        if (flagAllDead == true)
        {
            scObjShake.DamageShake(ObjShake.Impacts.high);
            animator.SetTrigger(AnmTrg.DmgTrigger);
            timerWait = TIME_WAIT_DMG;
            Instantiate(seDmg, transform.parent);
            mode++;
            for (int i = 0; i < listGoWp.Count; i++)
            {
                ufoWPCtrl ctrl = listGoWp[i].GetComponent<ufoWPCtrl>();
                if (ctrl != null)
                {
                    ctrl.Clear();   // ウェポンポッドのCtrl
                }
            }
            listGoWp.Clear();
            moveKind = eMoveKind.MoveD;
            // Phase 4 opens with TIME_WAIT_DMG of hit invulnerability, and the UFO itself is moved
            // to the NameLyr.Enemy layer.
            timerWaitHit = TIME_WAIT_DMG;
            gameObject.layer = NameLyr.Enemy;
            GetComponent<ObjHitStop>().SetHitStop(0.15f);
        }
    }

    //　回転
    void WorkEnmAI04()
    {
        // Phase 4: spin at 55 degrees/s and bob between y -2.5 and 2.5, falling at 0.72 units/s
        // and rising at 0.864 units/s. moveKind is still MoveD from phase 3, so the UFO begins by
        // falling.
        transform.Rotate(new Vector3(0.0f, 0.0f, 55.0f) * Time.deltaTime, Space.Self);
        Vector3 moveVec;
        if (moveKind == eMoveKind.MoveD)
        {
            moveVec = new Vector3(0.0f, -Time.deltaTime * COEF_MOVE04, 0.0f);
            transform.position += moveVec;
            if (transform.position.y < -2.5f)
            {
                moveKind = eMoveKind.MoveU;
            }
        }
        else if (moveKind == eMoveKind.MoveU)
        {
            moveVec = new Vector3(0.0f, (Time.deltaTime * (COEF_MOVE04 * 1.2f)), 0.0f);
            transform.position += moveVec;
            if (transform.position.y > 2.5f)
            {
                moveKind = eMoveKind.MoveD;
            }
        }

        // This is checked before flagHit, so the frame after the third hit ends the phase:
        // countHit goes 3, 2, 1, 0, and on the next call mode moves past 4. After the 1 s pause,
        // Update's last branch swaps in the goal.
        if (countHit <= 0)
        {
            scObjShake.DamageShake(ObjShake.Impacts.high);
            animator.SetTrigger(AnmTrg.DmgTrigger);
            Instantiate(seDmg, transform.parent);
            timerWait = TIME_WAIT_DMG;
            mode++;
            GetComponent<ObjHitStop>().SetHitStop(0.15f);
        }
        else
        {
            // Each registered hit takes one from countHit and restarts the 1 s invulnerability,
            // during which OnTriggerEnter2D ignores further contact.
            if (flagHit == true)
            {
                flagHit = false;
                countHit--;
                scObjShake.DamageShake(ObjShake.Impacts.low);
                animator.SetTrigger(AnmTrg.DmgTrigger);
                Instantiate(seDmg, transform.parent);
                timerWaitHit = TIME_WAIT_DMG;
                GetComponent<ObjHitStop>().SetHitStop(0.15f);
            }
        }
    }

    // 当たり判定
    void OnTriggerEnter2D(Collider2D other)
    {
        // タグは "efc" のみ判定する
        if (mode == 4 && timerWaitHit <= 0.0f && other.tag == NameTag.Efc)
        {
            // Only mode 4 outside the invulnerability window gets here; in every other case even a
            // one-shot effect survives touching the UFO.
            ObjEfc scObjEfc = other.gameObject.GetComponent<ObjEfc>();
            if (scObjEfc != null)
            {
                if (scObjEfc.GetKind() == ObjEfc.eKind.Danger || scObjEfc.GetKind() == ObjEfc.eKind.AtkP)
                {
                    flagHit = true;
                    scObjEfc.SetHitSE(transform.parent);
                    scObjShake.DamageShake(ObjShake.Impacts.mid);
                }
                // A one-shot effect is removed whatever its kind.
                if (scObjEfc.FlagOneShot == true)
                {
                    Destroy(other.gameObject);
                }
            }
        }
    }
}
