/*
 * Moves its object back and forth along world X or Y at PicPerSec units per second, reversing
 * after passing the lower or upper limit. In World mode PosMin and PosMax are absolute
 * coordinates. In Local mode they are offsets from the position at Init. Init runs in Start unless
 * it was called earlier, and ResetPosMove returns to the stored position and starting direction.
 */
using UnityEngine;

public class ObjRoundTrip : MonoBehaviour
{
    //**************************************************************
    //* GameObjectに貼り付けスクリプト
    //* x軸、又はy軸に往復移動する
    //* ・y軸は上が＋、下が－
    //* ・x軸は左が－、右が＋
    //**************************************************************
    public enum eWorL { World, Local };//0:ワールド, 1:ローカル
    public enum eVorH { Ver, Hor }; //0:垂直, 1:水平

    // member
    public eWorL     MoveKind;
    public eVorH     MoveDirec;
    public float     PosMin;
    public float     PosMax;
    public float     PicPerSec;
    public bool      FirstDirecMin;

    //member
    private Vector3 InitPos;
    /// <summary>
    /// Set by Init so an Init called before Start is not repeated there.
    /// </summary>
    private bool flagUseInit;
    private float posMinLoc;
    private float posMaxLoc;
    private bool flagGoPosMin;

    //-----------------------------------------
    // Start
    //-----------------------------------------
    void Start()
    {
        if (!flagUseInit)
        {
            Init();
        }
    }

    //-----------------------------------------
    // MyInit
    //-----------------------------------------
    public void Init()
    {
        Vector3 pos;

        // set
        pos = transform.position;
        InitPos = new Vector3(pos.x, pos.y, pos.z);

        // set posMinMaxLoc
        if (MoveKind == eWorL.World)
        {
            posMinLoc = PosMin;
            posMaxLoc = PosMax;
        }
        else if (MoveDirec == eVorH.Hor)
        {
            // Example: starting at x 4 with PosMin -2 and PosMax 3, the object travels between 2
            // and 7.
            posMinLoc = pos.x + PosMin;
            posMaxLoc = pos.x + PosMax;
        }
        else
        {
            posMinLoc = pos.y + PosMin;
            posMaxLoc = pos.y + PosMax;
        }

        // set firstpos
        if (FirstDirecMin)
        {
            // Without FirstDirecMin, the object first heads toward the upper limit.
            flagGoPosMin = true;
        }

        flagUseInit = true;
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        float posLoc;
        float addVal;

        // set posLoc
        if (MoveDirec == eVorH.Hor)
        {
            posLoc = transform.position.x;
        }
        else
        {
            posLoc = transform.position.y;
        }

        // check Direc
        if (flagGoPosMin)
        {
            // The direction flips only once the limit is reached or passed, so the object
            // overshoots by up to one frame's step, about 0.05 at 3 units/s and 60 fps. A start
            // outside the range first moves back toward it.
            if (posLoc <= posMinLoc)
            {
                flagGoPosMin = false;
            }
        }
        else
        {
            if (posLoc >= posMaxLoc)
            {
                flagGoPosMin = true;
            }
        }

        // add Move
        addVal = PicPerSec * Time.deltaTime;
        if (flagGoPosMin)
        {
            addVal *= -1f;
        }

        if (MoveDirec == eVorH.Hor)
        {
            // Movement always writes the world position, even in Local mode.
            transform.position = new Vector3(transform.position.x + addVal, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + addVal, transform.position.z);
        }
    }

    //-----------------------------------------
    // ReturnInitPos
    //-----------------------------------------
    public void ResetPosMove()
    {
        // set
        transform.position = new Vector3(InitPos.x, InitPos.y, InitPos.z);

        // Init
        flagGoPosMin = false;
        // Restores the starting direction as well, so the trip restarts as it did after Init.
        if (FirstDirecMin)
        {
            flagGoPosMin = true;
        }
    }
}
