/*
 * Answers questions about the Player-tagged object for its own object: the player's position and
 * transform, the absolute X/Y distance from this object, whether the player is left of or below
 * it, and whether it lies inside a detection box. It can also set the player's vertical velocity.
 * goPlayer is found by tag and cached, and every query retries the lookup while it is null. With
 * no player, the queries give a zero position, false or a null transform.
 */
using UnityEngine;

public class ObjPLSeek : MonoBehaviour
{
    //***********************************************************
    //* GameObject:FHConのObjに貼り付けによる使用
    //* キャラ同士の接近を検知状態で返信する 
    //***********************************************************

    // member
    public float    Distance { get; private set; }

    private GameObject  goPlayer;
    private ObjData     objData;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    private void Start()
    {
        if (objData == null)
        {
            objData = GetComponent<ObjData>();
        }

        GetPlayerGO();
    }

    //-----------------------------------------
    // getGO / プレイヤー情報取得
    //-----------------------------------------
    private bool GetPlayerGO()
    {
        if (goPlayer == null)
        {
            goPlayer = GameObject.FindGameObjectWithTag(NameTag.Player);
        }

        return (goPlayer != null);
    }

    //-----------------------------------------
    // チェック / PLが中心位置に対しての補足
    //-----------------------------------------
    public bool CheckPlayerFind(Vector2 findDist)
    {
        bool flag;
        Vector2 posSubPL;

        flag = false;
        // Both distance components are absolute, so this is a box centred on this object. With
        // findDist (3, 1), a player offset by (-2, 0.5) is found and one offset by (2, 1.5) is
        // not. The goPlayer check keeps a missing player, reported at position zero, from counting
        // as found.
        posSubPL = GetPLDist();

        if (posSubPL.x <= findDist.x && posSubPL.y <= findDist.y)
        {
            if (goPlayer != null)
            {
                flag = true;
            }
        }
        return flag;
    }

    //-----------------------------------------
    // getPos / プレイヤーの位置を返す / public
    //-----------------------------------------
    public Vector2 GetPLPos()
    {
        Vector2 pos;

        pos = Vector2.zero;
        if (GetPlayerGO())
        {
            pos = new Vector2(goPlayer.transform.position.x, goPlayer.transform.position.y);
        }
        return pos;
    }

    //-----------------------------------------
    // getDist / 中心(このGameObject)からのプレイヤー位置を返す / public
    //-----------------------------------------
    public Vector2 GetPLDist()
    {
        Vector2 posPL;
        float posSubX, posSubY;

        // The branches choose the subtraction order that is non-negative when a player exists, and
        // Mathf.Abs also covers the no-player case. Example: this object at (5, 2) and the player
        // at (3, 4) give x = 5 - 3 = 2 and y = 4 - 2 = 2.
        posPL = GetPLPos();
        posSubX = 0f;
        posSubY = 0f;

        // 左系 / 右系
        if (CheckPLLeft())
        {
            posSubX = transform.position.x - posPL.x;
        }
        else
        {
            posSubX = posPL.x - transform.position.x;
        }

        // 下系 / 上系
        if (CheckPLLo())
        {
            posSubY = transform.position.y - posPL.y;
        }
        else
        {
            posSubY = posPL.y - transform.position.y;
        }

        posSubX = Mathf.Abs(posSubX);
        posSubY = Mathf.Abs(posSubY);

        return new Vector2(posSubX, posSubY);
    }

    //-----------------------------------------
    // プレイヤーが左にいるか / public
    //-----------------------------------------
    public bool CheckPLLeft()
    {
        bool flag;

        flag = false;
        // Uses strict less-than, so a player at exactly the same x counts as not left. No player
        // also gives false. CheckPLLo works the same way on y.
        if (GetPlayerGO() && goPlayer.transform.position.x < transform.position.x)
        {
            flag = true;
        }
        return flag;
    }

    //-----------------------------------------
    // プレイヤーが下にいるか / public
    //-----------------------------------------
    public bool CheckPLLo()
    {
        bool flag;

        flag = false;
        if (GetPlayerGO() && goPlayer.transform.position.y < transform.position.y)
        {
            flag = true;
        }
        return flag;
    }

    //-----------------------------------------
    // プレイヤーに、Y方向の力を与える(バウンド効果に使用) / public
    //-----------------------------------------
    public void SetPLVelY(float velY)
    {
        Rigidbody2D rigid2D;

        if (GetPlayerGO())
        {
            rigid2D = goPlayer.GetComponent<Rigidbody2D>();
            // Only the vertical component is replaced, and the player's horizontal speed is kept.
            rigid2D.velocity = new Vector2(rigid2D.velocity.x, velY);
        }
    }

    //-----------------------------------------
    // プレイヤーのトランスフォーム位置を返す
    //-----------------------------------------
    public Transform GetPlayerTF()
    {
        Transform tf;

        tf = null;
        if (GetPlayerGO())
        {
            // Null when no player is found. KeyCtrl then assigns this as its parent.
            tf = goPlayer.transform;
        }
        return tf;
    }
}
