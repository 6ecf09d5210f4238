/*
 * Base for enemy and player controllers: it holds a fight state, HP and several flags, collects 2D
 * collisions and trigger hits into lists for derived classes to process, and offers checks that
 * lift the body out of the bottom floor or a ground crack. Derived classes supply the component
 * references, layer numbers and WorkDeathLine.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// EnemyPlayer共通操作クラス
/// </summary>
public abstract class BasePECtrl : MonoBehaviour
{
    public enum States { Normal, Charge, Dodge, BkStep, Rolling, Guard, Attck, DontFight };

    //////////////////

    // 内部ステート
    public States State { get; protected set; }
    public float Hp { get; protected set; }
    /// <summary>
    /// Just above the bottom floor centre; a collider centre at or below this counts as sunk into
    /// the floor.
    /// </summary>
    private static readonly float STUCK_G_POSY = World.POS_BTM_Y_CENTER + 0.05f; //画面下地面超え防止位置

    // Flag
    public bool FlagArmor { get; protected set; }
    public bool FlagBarrier { get; protected set; }
    public bool FlagThrough { get; protected set; }
    public bool FlagStan { get; protected set; }


    // Prefab
    public GameObject efcDnf;


    // Inport
    protected ObjShake scObjShake;
    protected Animator animator;
    protected Rigidbody2D rigid2D;
    protected CapsuleCollider2D coll2D;


    // Public Flag
    public bool flagChildGO;
    public bool flagDiveGnd;


    // 自作メンバ関数
    protected abstract void WorkDeathLine();


    // 内部パラメータ
    protected float HpMax;
    protected int numToLayerNormal;
    protected int numToLayerPass;

    /// <summary>
    /// Both lists only grow in this class; emptying them after handling the hits is left to derived
    /// code.
    /// </summary>
    protected List<Collision2D> HitColEfcGOList = new List<Collision2D>();
    protected List<Collider2D> HitTrgEfcGOList = new List<Collider2D>();

    //////////////////

    // ダメージ判定検知
    private void OnCollisionEnter2D(Collision2D other)
    {
        HitColEfcGOList.Add(other);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        HitTrgEfcGOList.Add(other);
    }

    public void SetFlagArmor(bool flag) { FlagArmor = flag; }
    public void SetFlagBarrier(bool flag) { FlagBarrier = flag; }
    /// <summary>
    /// Through mode moves the object to numToLayerPass, and turning it off restores
    /// numToLayerNormal.
    /// </summary>
    public void SetFlagThrough(bool flag)
    {
        FlagThrough = flag;
        if (flag)
        {
            gameObject.layer = numToLayerPass;
        }
        else
        {
            gameObject.layer = numToLayerNormal;
        }
    }
    public void SetFlagStanOff() { FlagStan = false; }

    public void SetState(States _State) { State = _State; }

    public void SetShake(ObjShake.Impacts impact)
    {
        scObjShake.DamageShake(impact);
    }


    /// <summary>
    /// Rolling, Guard, Attck and Normal give false.
    /// </summary>
    protected bool CheckOthLayer()
    {
        bool result = false;
        if (State == States.Dodge ||
            State == States.Charge ||
            State == States.BkStep ||
            State == States.DontFight)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 画面下の床にめり込み防止処理
    /// </summary>
    protected void CheckInGround()
    {
        //目ん玉ちぎり中座標が再上昇する対策中
        if (!flagDiveGnd)
        {
            // Runs only when flagDiveGnd is off and a collider exists.
            if (coll2D != null)
            {
                // nowY is the collider centre in world y.
                float nowY = transform.position.y + coll2D.offset.y;
                if (!GameInfo.FlagGroundOff)
                {
                    if (nowY <= STUCK_G_POSY)
                    {
                        // Puts the collider bottom 0.25 above POS_BTM_Y: floor plus half height,
                        // minus offset for the transform y; floor -4, height 1, offset 0 gives
                        // -3.25. Vertical velocity then becomes 1 upward while x is kept.
                        float newY = World.POS_BTM_Y + coll2D.size.y * 0.5f - coll2D.offset.y + 0.25f;
                        transform.position = new Vector3(transform.position.x,
                                                        newY, transform.position.z);
                        rigid2D.velocity = new Vector2(rigid2D.velocity.x, 1);
                    }
                }
                else
                {
                    //地面判定オフでもデスライン超えで死亡
                    if (nowY - coll2D.size.y * 0.5 - 0.1f <= World.POS_DLINE_Y)
                    {
                        // With the ground off, the collider bottom reaching within 0.1 of the
                        // death line calls WorkDeathLine, on each call while it stays there.
                        WorkDeathLine();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 地割れ内への落下防止処理
    /// </summary>
    protected void CheckUnderDnf()
    {
        if (coll2D != null)
        {
            float nowY = transform.position.y + coll2D.offset.y;
            // Compares the collider bottom with the current crack level PosNowDNFY less 0.1, but
            // lifts relative to the fixed POS_DNF_Y, again 0.25 above it with upward speed 1.
            if (nowY - coll2D.size.y * 0.5f <= World.PosNowDNFY - 0.1f)
            {
                float newY = World.POS_DNF_Y + coll2D.size.y * 0.5f - coll2D.offset.y + 0.25f;
                transform.position = new Vector3(transform.position.x,
                                                newY, transform.position.z);
                rigid2D.velocity = new Vector2(rigid2D.velocity.x, 1);
            }
        }
    }
}
