/*
 * Shows a two-digit number, or an infinity marker when the value equals NUM_INF, by spawning digit
 * prefabs as children at fixed positions. SetNum redraws only when the value changes, and it
 * destroys the previous digits first.
 */
using UnityEngine;

/* BeforeFH側のｺﾝﾄﾛｰﾗ */
public class NextCtrl : MonoBehaviour
{
    /* 定数・静的変数 */
    public static readonly int NUM_INF = 100;
    /// <summary>
    /// Starting at −1 means the first SetNum with any non-negative value draws.
    /// </summary>
    private static readonly int NUM_INIT = -1;
    // ｵﾌﾞｼﾞｪｸﾄ
    private static readonly Vector3 POS_NUM_INF = new Vector3(5.3f, 2f, 0f);
    private static readonly Vector3 POS_NUM_1 = new Vector3(5.37f, 2f, 0f);
    private static readonly Vector3 POS_NUM_10 = new Vector3(5.24f, 2f, 0f);
    /* public変数 */
    // ｲﾝｽﾍﾟｸﾀｰ
    public GameObject goNextCInf;
    public GameObject goNum0;
    public GameObject goNum1;
    public GameObject goNum2;
    public GameObject goNum3;
    public GameObject goNum4;
    public GameObject goNum5;
    public GameObject goNum6;
    public GameObject goNum7;
    public GameObject goNum8;
    public GameObject goNum9;

    /* private変数 */
    private int numNow = NUM_INIT;
    // ｵﾌﾞｼﾞｪｸﾄ
    private GameObject goNumKeta10;
    private GameObject goNumKeta1;

    /* 処理系メソッド */
    public void SetNum(int num)
    {
        if (num != numNow)
        {
            numNow = num;
            DestNums();
            if (num == NUM_INF)
            {
                // The marker is kept in goNumKeta1 so that DestNums removes it on the next change.
                goNumKeta1 = Instantiate(goNextCInf, POS_NUM_INF, Quaternion.identity, transform);

            }
            else
            {
                // Example: 37 puts 3 at x 5.24 and 7 at x 5.37, while 5 gives 0 and 5, so a
                // leading zero is shown.
                int keta10 = num / 10;
                int keta1 = num % 10;

                goNumKeta10 = Instantiate(GetNumGo(keta10), POS_NUM_10, Quaternion.identity, transform);
                goNumKeta1 = Instantiate(GetNumGo(keta1), POS_NUM_1, Quaternion.identity, transform);
            }

        }
    }

    /* 内部ﾒｿｯﾄﾞ ﾚｷｼｶﾙ */
    private GameObject GetNumGo(int num)
    {
        // Any value outside 1–9 falls back to the 0 prefab.
        GameObject goInst = goNum0;
        switch (num)
        {
            case 9:
                goInst = goNum9;
                break;
            case 8:
                goInst = goNum8;
                break;
            case 7:
                goInst = goNum7;
                break;
            case 6:
                goInst = goNum6;
                break;
            case 5:
                goInst = goNum5;
                break;
            case 4:
                goInst = goNum4;
                break;
            case 3:
                goInst = goNum3;
                break;
            case 2:
                goInst = goNum2;
                break;
            case 1:
                goInst = goNum1;
                break;
            default:// case 0:
                goInst = goNum0;
                break;
        }
        return goInst;
    }
    private void DestNums()
    {
        if (goNumKeta10 != null)
        {
            DestroyImmediate(goNumKeta10);
        }
        if (goNumKeta1 != null)
        {
            DestroyImmediate(goNumKeta1);

        }
    }
}
