/*
 * Lets this object ride moving platforms. On a collision with a stepMove-tagged object it is
 * reparented to that object. When that collision ends, or when ExitStepMove is called, it returns
 * to the parent it had at Start.
 */
using UnityEngine;

public class ObjOnStepMove : MonoBehaviour
{
    //***********************************************************
    //* GameObject:Card、EnemyType00に貼り付けによる使用
    //* 上に乗っている際に、GameObject:stepMoveの子に設定する
    //***********************************************************

    //member
    private Transform myParentTF;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        myParentTF = transform.parent;
    }

    //-----------------------------------------
    // 判定
    //-----------------------------------------
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == NameTag.stepMove)
        {
            // Each new stepMove contact takes over. Touching two platforms leaves it under the
            // last one, and leaving either one restores the original parent.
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
            transform.SetParent(myParentTF);
        }
    }

    public void ExitStepMove()
    {
        transform.SetParent(myParentTF);
    }
}
