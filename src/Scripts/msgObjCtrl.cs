using UnityEngine;


/// <summary>
/// MEMO 同一箇所のメッセージ変更含む
/// </summary>
public class msgObjCtrl : MonoBehaviour
{
    public eObjType type;
    public enum eObjType
    {
        none = 0,
        objIV = 1,
        objBoard01,
        objWarp,
        objKmr,
    }

    private static readonly int NO_CHANGE_IV = 999;

    private ObjMsgCtrl scObjMsgCtrl;
    private int numIVFH = NO_CHANGE_IV;
    private int numIVCH = NO_CHANGE_IV;
    private bool flagIVMsgStartCH = false;
    private GameInfo.CTgt oldTgt;
    private bool flagCH;
    private static readonly float TIME_WAIT_SET_BOARD = 0.1f;
    private float timerWait = 0f;

    void Start()
    {
        scObjMsgCtrl = GetComponent<ObjMsgCtrl>();
        if (type == eObjType.none)
        {
            // 何もしない
        }
        else
        {
            int num = 0;
            if (type == eObjType.objIV)
            {
                numIVFH = WorkObjIV();
                numIVCH = WorkObjIVChange();
                num = numIVFH;
                if (flagIVMsgStartCH)
                {
                    num = numIVCH;
                    flagCH = true;
                }
                else
                {
                    flagCH = false;
                }
                oldTgt = GameInfo.ControlTgt;
            }
            else if (type == eObjType.objBoard01)
            {
                num = WorkObjBoard01();
                timerWait = TIME_WAIT_SET_BOARD;
                (GetComponent<BoxCollider2D>()).enabled = false;
            }
            else if (type == eObjType.objWarp)
            {
                num = WorkObjWarp();
            }
            else if (type == eObjType.objKmr)
            {
                num = WorkObjKmr();
            }
            scObjMsgCtrl.SetNum(num);
        }
    }

    void Update()
    {
        if (type != eObjType.none)
        {
            if (numIVCH != NO_CHANGE_IV)
            {
                flagCH = false;
                if ((GameInfo.ControlTgt == GameInfo.CTgt.BefChar)
                    || (GameInfo.ControlTgt == GameInfo.CTgt.Char))
                {
                    flagCH = true;
                }
                bool flagCHOld = false;
                if ((oldTgt == GameInfo.CTgt.BefChar)
                    || (oldTgt == GameInfo.CTgt.Char))
                {
                    flagCHOld = true;
                }
                if (flagCH != flagCHOld)
                {
                    int num;
                    if (flagCH)
                    {
                        num = numIVCH;
                    }
                    else
                    {
                        num = numIVFH;
                    }
                    scObjMsgCtrl.ChangeMsg(num);
                }
                oldTgt = GameInfo.ControlTgt;
            }

            if (type == eObjType.objIV)
            {
                if (scObjMsgCtrl.flagOnUI)
                {
                    if (KeySetProc.CheckKeyConf())
                    {
                        int num;
                        if (flagCH)
                        {
                            num = numIVCH;
                        }
                        else
                        {
                            num = numIVFH;
                        }
                        scObjMsgCtrl.ChangeMsg(num);
                    }
                }
            }
            else if (type == eObjType.objBoard01)
            {
                if (timerWait > 0f)
                {
                    timerWait -= Time.deltaTime;
                    if (timerWait <= 0f)
                    {
                        (GetComponent<BoxCollider2D>()).enabled = true;
                    }
                }
            }
        }
    }

    /** IV **/
    private int WorkObjIV()
    {
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 0)
            {
                num = 1;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = 4;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = 6;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = 9;
            }
            else if (GameInfo.AreaNum == 4)
            {
                num = 13;
            }
        }
        return num;
    }
    private int WorkObjIVChange()
    {
        int num = NO_CHANGE_IV;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 0)
            {
                num = 0;
                flagIVMsgStartCH = true;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = 3;
                flagIVMsgStartCH = true;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = 7;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = 10;
            }
        }
        return num;
    }

    /** Board_01 **/
    private int WorkObjBoard01()
    {
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            // const
            const int T01_EIGO1 = 2;
            const int T01_TET_MENU = 5;
            const int T01_STR_POP = 8;
            const int T01_CHOTTO_INFO = 11;
            const int T01_CHOTTO_RULE = 14;
            const int T01_EIGO2 = 15;
            const int T01_CHAR_SKG = 18;

            if (GameInfo.AreaNum == 0)
            {
                num = T01_EIGO1;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = T01_TET_MENU;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = T01_STR_POP;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = T01_CHOTTO_INFO;
            }
            else if (GameInfo.AreaNum == 4)
            {
                num = T01_CHOTTO_RULE;
            }
            else if (GameInfo.AreaNum == 5)
            {
                num = T01_EIGO2;
            }
            else if (GameInfo.AreaNum == 7)
            {
                num = T01_CHAR_SKG;
            }
            else if (GameInfo.AreaNum == 9)
            {
                num = 21;
            }


        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
        {
            if (GameInfo.AreaNum == 1)
            {
                num = 4;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = 6;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = 7;
            }
            else if (GameInfo.AreaNum == 5)
            {
                num = 10;
            }
            else if (GameInfo.AreaNum == 6)
            {
                num = 11;
            }
            else if (GameInfo.AreaNum == 8)
            {
                num = 14;
            }
            else if (GameInfo.AreaNum == 9)
            {
                num = 15;
            }
        }

        return num;
    }

    /** WARP **/
    private int WorkObjWarp()
    {
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 8)
            {
                num = 19;
            }
        }

        return num;
    }

    /**KMR**/
    private int WorkObjKmr()
    {
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            num = 12;
        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
        {
            num = 5;
        }

        return num;
    }
}
