/*
 * Runs a weapon pod that ufoBBCtrl spawns as a child and polls. The pod fires efcAtk01 on a random
 * timer and loses inherited hp through OnTriggerEnter2D. At 0 hp it plays its death effect and
 * sets flagDead rather than destroying itself, which stops its AI and hit handling. The boss later
 * calls Clear, which destroys the pod along with every shot of its own that still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ufoWPCtrl : BaseEnemy
{
    public enum eType
    {
        First,		// 最初 球を発射
        Second,		// 二体目以降 扇状に発射
    }
    public eType Type;		// UFOの種類
    public GameObject efcAtk01;
    /// <summary>
    /// Read by ufoBBCtrl to tell when a pod group is finished; once set, it stays true.
    /// </summary>
    public bool flagDead { get; set; }
    private static readonly float HP_MAX = 100.0f;
    float timerWait;

    private List<GameObject> listGoEfc = new List<GameObject>();

    void Start()
    {
        Init(HP_MAX);
        if (Type == eType.First)
        {
            // The first shot comes after 0.5 to 7 s for First pods and 0.5 to 5 s for Second,
            // which staggers a freshly spawned group.
            timerWait = Random.Range(0.5f, 7.0f);
        }
        else if (Type == eType.Second)
        {
            timerWait = Random.Range(0.5f, 5.0f);
        }
    }

    void Update()
    {
        if (GameInfo.State == GameInfo.States.Game)     // ゲーム中
        {
            if (flagDead == false)
            {
                WorkEnmAI();
                if (hp <= 0)
                {
                    Instantiate(goEfcDnf, transform.parent).GetComponent<EfcDnfProc>().Init(transform.position);
                    animator.SetTrigger(AnmTrg.DmgTrigger);
                    flagDead = true;
                }
                if (timerWait > 0.0f)
                {
                    timerWait -= Time.deltaTime;
                }
            }
        }
    }

    void WorkEnmAI()
    {
        if (timerWait <= 0.0f)
        {
            WorkAtk01();
            if (Type == eType.First)
            {
                // Later shots follow every 3 to 8 s for First and every 4 to 9 s for Second.
                timerWait = Random.Range(3.0f, 8.0f);
            }
            else if (Type == eType.Second)
            {
                timerWait = Random.Range(4.0f, 9.0f);
            }
        }
    }

    void WorkAtk01()
    {
        // Shots go under the pod's grandparent, so they do not follow the pod or the boss that
        // owns it; listGoEfc keeps them so Clear can remove them.
        GameObject goEfc = Instantiate(efcAtk01, transform.parent.parent);
        goEfc.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // 存在していないenfcは削除
        for (int i = 0; i < listGoEfc.Count; i++)
        {
            // Destroyed shots compare equal to null in Unity; i-- keeps the index on the element
            // that slid into the removed slot.
            if (listGoEfc[i] == null)
            {
                listGoEfc.RemoveAt(i);
                i--;
            }
        }
        // 発射したエフェクトをリストに追加する
        listGoEfc.Add(goEfc);
    }

    public void Clear()
    {
        for (int i = 0; i < listGoEfc.Count; i++)
        {
            if (listGoEfc[i] != null)
            {
                // Shots already destroyed are skipped, and the pod itself goes last.
                DestroyImmediate(listGoEfc[i]);
            }
        }
        DestroyImmediate(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A dead pod ignores all contacts, so one-shot effects pass through it without being
        // destroyed.
        if (flagDead == false)
        {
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
                    if (scObjEfc.FlagOneShot == true)
                    {
                        Destroy(other.gameObject);
                    }
                }
            }

            if (flagHit == true)
            {
                SetShake(ObjShake.Impacts.low);
            }
        }
    }
}
