/*
 * Chooses the message number for the ObjMsgCtrl on the same object from type plus GameInfo's stage
 * and area. Start computes it once through the Work method for the type and passes it to SetNum.
 * objIV objects can hold an alternate message, which Update swaps in with ChangeMsg when
 * GameInfo.ControlTgt moves into or out of BefChar or Char. Board objects keep their collider off
 * for a short delay after Start.
 */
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

    /// <summary>
    /// Sentinel for no alternate message; Update tracks ControlTgt only when numIVCH differs from
    /// it.
    /// </summary>
    private static readonly int NO_CHANGE_IV = 999;

    private ObjMsgCtrl scObjMsgCtrl;
    private int numIVFH = NO_CHANGE_IV;
    private int numIVCH = NO_CHANGE_IV;
    private bool flagIVMsgStartCH = false;
    /// <summary>
    /// ControlTgt from the previous frame, compared with the current one to detect a switch.
    /// </summary>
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
                // flagIVMsgStartCH is set by WorkObjIVChange, so that call must come before this
                // check; stage 1 areas 0 and 1 start on the alternate message.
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
                // The collider starts off and Update turns it on after 0.1 seconds.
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
            // A type with no matching stage or area passes 0.
            scObjMsgCtrl.SetNum(num);
        }
    }

    void Update()
    {
        if (type != eObjType.none)
        {
            // A message is sent only when the group changes; for example, ControlTgt going from
            // Char to a value other than BefChar or Char sends numIVFH.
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
                // While the message is shown and KeySetProc.CheckKeyConf returns true, the current
                // number is sent again through ChangeMsg.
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
                    // Uses scaled time, so a time scale of zero holds the collider off.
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
        // Other stage 1 areas and other stages return 0.
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 0)
            {
                num = (int)InfoMsg.eMsgNameStg01.A0_Tutorial_FH;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = (int)InfoMsg.eMsgNameStg01.A1_Tutorial_FH;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = (int)InfoMsg.eMsgNameStg01.A2_Tutorial_FH;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = (int)InfoMsg.eMsgNameStg01.A3_Tutorial_FH;
            }
            else if (GameInfo.AreaNum == 4)
            {
                num = (int)InfoMsg.eMsgNameStg01.A4_Tutorial_FH;
            }
        }
        return num;
    }
    private int WorkObjIVChange()
    {
        // Areas with no alternate message keep NO_CHANGE_IV, which leaves Update's switching off;
        // areas 2 and 3 have one but start on the first message.
        int num = NO_CHANGE_IV;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 0)
            {
                num = (int)InfoMsg.eMsgNameStg01.A0_Tutorial_CH;
                flagIVMsgStartCH = true;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = (int)InfoMsg.eMsgNameStg01.A1_Tutorial_CH;
                flagIVMsgStartCH = true;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = (int)InfoMsg.eMsgNameStg01.A2_Tutorial_CH;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = (int)InfoMsg.eMsgNameStg01.A3_Tutorial_CH;
            }
        }
        return num;
    }

    /** Board_01 **/
    private int WorkObjBoard01()
    {
        // Only the listed areas have boards; any other stage or area returns 0.
        int num = 0;
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            if (GameInfo.AreaNum == 0)
            {
                num = (int)InfoMsg.eMsgNameStg01.A0_Board;
            }
            else if (GameInfo.AreaNum == 1)
            {
                num = (int)InfoMsg.eMsgNameStg01.A1_Board;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = (int)InfoMsg.eMsgNameStg01.A2_Board;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = (int)InfoMsg.eMsgNameStg01.A3_Board;
            }
            else if (GameInfo.AreaNum == 4)
            {
                num = (int)InfoMsg.eMsgNameStg01.A4_Board;
            }
            else if (GameInfo.AreaNum == 5)
            {
                num = (int)InfoMsg.eMsgNameStg01.A5_Board;
            }
            else if (GameInfo.AreaNum == 7)
            {
                num = (int)InfoMsg.eMsgNameStg01.A7_Board;
            }
            else if (GameInfo.AreaNum == 9)
            {
                num = (int)InfoMsg.eMsgNameStg01.A9_Board;
            }


        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
        {
            if (GameInfo.AreaNum == 1)
            {
                num = (int)InfoMsg.eMsgNameStg02.A1_Board;
            }
            else if (GameInfo.AreaNum == 2)
            {
                num = (int)InfoMsg.eMsgNameStg02.A2_Board;
            }
            else if (GameInfo.AreaNum == 3)
            {
                num = (int)InfoMsg.eMsgNameStg02.A3_Board;
            }
            else if (GameInfo.AreaNum == 5)
            {
                num = (int)InfoMsg.eMsgNameStg02.A5_Board;
            }
            else if (GameInfo.AreaNum == 6)
            {
                num = (int)InfoMsg.eMsgNameStg02.A6_Board;
            }
            else if (GameInfo.AreaNum == 8)
            {
                num = (int)InfoMsg.eMsgNameStg02.A8_Board;
            }
            else if (GameInfo.AreaNum == 9)
            {
                num = (int)InfoMsg.eMsgNameStg02.A9_Board;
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
                num = (int)InfoMsg.eMsgNameStg01.A8_Egt;
            }
        }

        return num;
    }

    /**KMR**/
    private int WorkObjKmr()
    {
        int num = 0;
        // Every area of a stage gets the same message.
        if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            num = (int)InfoMsg.eMsgNameStg01.A3_Kmr;
        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
        {
            num = (int)InfoMsg.eMsgNameStg02.A2_Kmr;
        }

        return num;
    }
}
