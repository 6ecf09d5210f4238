/*
 * Plays a crack effect at a position. It spawns stars as children, one per 30 steps of World's
 * round table, plus an optional core effect, and destroys itself with its children after TIME_DEL
 * seconds. Init may be called right after spawning; otherwise Start runs it with the current
 * position.
 */
using UnityEngine;


/// <summary>
/// エフェクト＞穴remove対象
/// </summary>
public class EfcDnfProc : MonoBehaviour
{

    public GameObject efcDnfStar; //Prefab: エフェクト＞穴＞星エフェクト
    public GameObject efcDnfOriginal; //Prefab: エフェクト＞穴＞核エフェクト

    public void Init(Vector3 pos)
    {
        transform.position = new Vector3(pos.x, pos.y, pos.z);

        // The star count is NUM_TABLE_ROUND divided by 30, rounded up.
        for (int i = 0; i < World.NUM_TABLE_ROUND; i += 30)
        {
            // Stars get the same TIME_DEL, so their fade ends as the parent is destroyed.
            Instantiate(efcDnfStar, transform)
                .GetComponent<EfcDnfStarCtrl>().Init(GetPosRound(i), TIME_DEL);
        }

        if (efcDnfOriginal != null)
        {
            Instantiate(efcDnfOriginal, transform);
        }

        flagInit = true;
    }


    // 内部タイマー
    float timer;
    const float TIME_DEL = 0.75f;

    bool flagInit;

    void Start()
    {
        if (!flagInit)
        {
            Init(transform.position);
        }
    }


    void Update()
    {
        // タイマー発動
        if (timer < TIME_DEL)
        {
            timer += Time.deltaTime;
        }
        else
        {
            // タイマー発動が終了したら自分を削除する
            Object.DestroyImmediate(gameObject);
        }
    }


    public static Vector2 GetPosRound(int angle)
    {
        // Negative angles become 0 and values past the table size wrap, so table size plus 5 gives
        // 5.
        while (angle < 0)
        {
            angle = 0;
        }
        while (angle >= World.NUM_TABLE_ROUND)
        {
            angle -= World.NUM_TABLE_ROUND;
        }

        return new Vector2(World.TableRound[angle].x, World.TableRound[angle].y);
    }

}
