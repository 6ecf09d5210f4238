/*
 * Rides moving platforms with contact counting. The first stepMove contact reparents the object to
 * that platform and retags it stepMove, so other code checking that tag treats it as a platform
 * too. Update restores the parent and tag from Start once every stepMove contact has ended.
 * ExitStepMove does the same at once.
 */
using UnityEngine;

public class ObjSptStepMove : MonoBehaviour
{
    //***********************************************************
    //* GameObject:Card、EnemyType00に貼り付けによる使用
    //* 上に乗っている際に、GameObject:stepMoveの子に設定する
    //***********************************************************

    //public member
    public bool flagMove { get; private set; }

    //member
    private Transform InitParentTF;
    private string InitTag;
    private int countHitStepMove;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        InitParentTF = transform.parent;
        InitTag = gameObject.tag;
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    private void Update()
    {
        // Uses <= 0 and resets the count to 0, so an exit without a matching enter cannot leave a
        // negative count behind.
        if (flagMove && countHitStepMove <= 0)
        {
            flagMove = false;
            countHitStepMove = 0;
            transform.SetParent(InitParentTF);
            gameObject.tag = InitTag;
        }
    }

    //-----------------------------------------
    // 判定
    //-----------------------------------------
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == NameTag.stepMove)
        {
            countHitStepMove++;
            if (!flagMove)
            {
                flagMove = true;
                transform.SetParent(other.transform);
                gameObject.tag = NameTag.stepMove;
            }
            // Runs on every contact, so the latest platform touched becomes the parent even while
            // the object is already riding another.
            transform.SetParent(other.transform);
        }
    }

    //-----------------------------------------
    // ステップムーブを出た場合
    //-----------------------------------------
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == NameTag.stepMove)
        {
            countHitStepMove--;
        }
    }

    /// <summary>
    /// Ends riding at once whatever the contact count is, and zeroes that count.
    /// </summary>
    public void ExitStepMove()
    {
        flagMove = false;
        countHitStepMove = 0;
        transform.SetParent(InitParentTF);
        gameObject.tag = InitTag;
    }
}
