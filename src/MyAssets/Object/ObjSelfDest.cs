/*
 * Destroys its own object, either TimeDest seconds after Start (Time) or once it leaves a box
 * around the world origin (ScreenOut). The check runs every Update.
 */
using UnityEngine;

public class ObjSelfDest : MonoBehaviour
{
    //**************************************************************
    //* GameObjectに貼り付けて使用
    //* 自身を消去する
    //**************************************************************
    public enum eKind { ScreenOut, Time };//0:画面外に出たら削除する, 1:時間経過で削除

    public eKind Kind;
    public float TimeDest;
    public Vector2 PosAdd;

    // member
    private float timer;
    private static readonly Vector2 POS_SCREEN_OUT = new Vector2(7f, 4f);
    private Vector2 PosScreenOut;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    void Start()
    {
        if (Kind == eKind.Time)
        {
            timer = TimeDest;
        }
        else if (Kind == eKind.ScreenOut)
        {
            // The box half-size is (7, 4) plus PosAdd. For example, PosAdd (1, 0.5) gives limits
            // of 8 on x and 4.5 on y. The box is centred on world (0, 0), not on the camera.
            PosScreenOut = new Vector2(POS_SCREEN_OUT.x + PosAdd.x, POS_SCREEN_OUT.y + PosAdd.y);
        }
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        bool flag;

        flag = false;
        if (Kind == eKind.Time)
        {
            flag = WorkTime();
        }
        else if (Kind == eKind.ScreenOut)
        {
            flag = WorkScreenOut();
        }

        if (flag)
        {
            DestroyImmediate(gameObject);
        }
    }

    //-----------------------------------------
    // 時間節の判定
    //-----------------------------------------
    bool WorkTime()
    {
        bool flag;

        flag = false;
        // Destruction comes on the first frame after the timer reaches zero or below. A TimeDest
        // of 0 or less removes the object on its first Update.
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            flag = true;
        }

        return flag;
    }

    //-----------------------------------------
    // 画面外に出たか
    //-----------------------------------------
    bool WorkScreenOut()
    {
        bool flag;

        flag = false;
        // Uses strict greater-than, so an object exactly on the edge is kept.
        if (Mathf.Abs(transform.position.x) > PosScreenOut.x || Mathf.Abs(transform.position.y) > PosScreenOut.y)
        {
            flag = true;
        }
        return flag;
    }
}
