/*
 * Shows a stage message in GameProc's left or right message slot when the player enters this
 * trigger, and clears it after the message's Time. Start picks the message number from num, or
 * from the enum field matching GameInfo.StageNum. The second Update resolves that number into
 * msgData from InfoMsg's stage list, and every later Update runs WorkObjMsg. The trigger only
 * raises flagSet, and WorkObjMsg performs the show, the clear timer and the clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjMsgCtrl : MonoBehaviour
{
    //**************************************************************
    //* GameObjectに貼り付けて使用
    //* 表示する文字を指定する
    //**************************************************************
    public enum eTypeSet { Num, StageEnum, OthSc}; // 0:番号指定, 1:enum

    // memberVal
    public eTypeSet typeSet;
    public int      num;
    public InfoMsg.eMsgNameStg00 numENStg00;
    public InfoMsg.eMsgNameStg01 numENStg01;
    public InfoMsg.eMsgNameStg02 numENStg02;
    /// <summary>
    /// True from the WorkObjMsg call that shows this object's text until the one that clears it.
    /// </summary>
    public bool   flagOnUI   { get; private set; }

    // member
    static readonly int FRAME_OK = 99;
    static readonly float TIME_ADD = 0.20f;// トリガーエンターに入るタイミングがズレる調整用

    /// <summary>
    /// Goes 1, then 2 after the first Update, then FRAME_OK once MsgInit has run. Triggers are
    /// ignored until it reaches FRAME_OK.
    /// </summary>
    private int frame = 1;
    private bool              flagSet;
    private GameProc          scGameProc;
    private int               numMsg;
    private InfoMsg.MsgData   msgData;
    private bool              flagClr;
    private bool              flagEnd;
    private float             timerWait;
    private float             timerClr;

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    private void Start()
    {
        // load
        GameObject goGameController;

        goGameController = GameObject.FindGameObjectWithTag(NameTag.GameController);
        scGameProc = goGameController.GetComponent<GameProc>();

        // With StageEnum on a stage other than Home, Stage1 or Stage2, or with OthSc, numMsg is
        // not set here and stays 0 unless SetNum or ChangeMsg is called.
        if (typeSet == eTypeSet.Num)
        {
            numMsg = num;
        }
        else if (typeSet == eTypeSet.StageEnum)
        {
            //enum型が有効な場合
            if (GameInfo.StageNum == GameInfo.SNum.Home)
            {
                numMsg = (int)numENStg00;
            }
            else if (GameInfo.StageNum == GameInfo.SNum.Stage1)
            {
                numMsg = (int)numENStg01;
            }
            else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
            {
                numMsg = (int)numENStg02;
            }
        }
    }

    //-----------------------------------------
    // update
    //-----------------------------------------
    void Update()
    {
        if (frame == FRAME_OK)
        {
            WorkObjMsg();
        }
        else if (frame == 1)
        {
            frame = 2;
        }
        else if (frame == 2)
        {
            MsgInit();
            frame = FRAME_OK;
        }
    }

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    private void MsgInit()
    {
        List<InfoMsg.MsgData> listMsgData;
        int numLocExe;

        // get
        listMsgData = new List<InfoMsg.MsgData>(InfoMsg.GetStageMsgList());

        // searchNum
        numLocExe = 0;
        // Linear search for the first entry whose Num equals numMsg. With no match, numLocExe ends
        // equal to Count (for example 3 for three entries), and msgData is left as it was.
        foreach (InfoMsg.MsgData _msgData in listMsgData)
        {
            if (_msgData.Num == numMsg)
            {
                break;
            }
            numLocExe++;
        }

        // check 渡されたnumとstageMsgListの中で一致したnumが、初期表示の場合
        if (numLocExe < listMsgData.Count)
        {
            // set
            msgData = new InfoMsg.MsgData(listMsgData[numLocExe].Num, listMsgData[numLocExe].Str, listMsgData[numLocExe].Pos, listMsgData[numLocExe].Time, listMsgData[numLocExe].Type);

            // StartSet messages are shown immediately. flagEnd blocks every later trigger for
            // them.
            if (msgData.Type == InfoMsg.eMsgType.StartSet)
            {
                flagEnd = true;
                flagSet = true;
                WorkObjMsg();
            }
        }
    }

    //-----------------------------------------
    // 表示・消去処理
    //-----------------------------------------
    private void WorkObjMsg()
    {
        // check
        if (flagSet)
        {
            // flagSet is consumed here, so each request shows the text once. A Pos that is neither
            // left nor Right shows nothing, yet flagOnUI still becomes true.
            flagSet = false;

            //set
            if (msgData.Pos == InfoMsg.eMsgPos.left)
            {
                scGameProc.SetMsgL(msgData.Str);
            }
            else if (msgData.Pos == InfoMsg.eMsgPos.Right)
            {
                scGameProc.SetMsgR(msgData.Str);
            }

            // setClrTimer
            if (msgData.Time > 0)
            {
                // A Time of 0 starts no clear timer, and the check further down also never flags a
                // clear, so the text stays shown.
                timerClr = msgData.Time;
            }

            // flag
            flagOnUI = true;
        }
        else if (flagClr)
        {
            flagClr = false;

            //set
            if (msgData.Pos == InfoMsg.eMsgPos.left)
            {
                scGameProc.SetMsgL(null);
            }
            else if (msgData.Pos == InfoMsg.eMsgPos.Right)
            {
                scGameProc.SetMsgR(null);
            }

            // flag
            flagOnUI = false;
        }

        // wait
        if (timerWait > 0f)
        {
            // Triggers wait for this to run out. It is set to Time + 0.20, so a 3 s message can be
            // retriggered 3.2 s after the last entry, just after its clear.
            timerWait -= Time.deltaTime;
        }

        // clr
        if (timerClr > 0)
        {
            timerClr -= Time.deltaTime;
            // The clear itself happens on the next call, because flagClr is only read at the top
            // of this method.
            if (timerClr <= 0)
            {
                timerClr = 0;
                if (msgData.Time != 0)
                {
                    // clr
                    flagClr = true;
                }
            }
        }
    }

    //-----------------------------------------
    // set num / public
    //-----------------------------------------
    public void SetNum(int val)
    {
        // Only stores the number. It takes effect when MsgInit runs on frame 2 or through
        // ChangeMsg.
        numMsg = val;
    }

    //-----------------------------------------
    // ChangeMsg / public
    //-----------------------------------------
    public void ChangeMsg(int val)
    {
        numMsg = val;

        // Resolves the new number at once. An unknown number keeps the previous msgData.
        MsgInit();
    }

    //-----------------------------------------
    // 判定
    //-----------------------------------------
    private void OnTriggerEnter2D(Collider2D other)
    {
        // check
        if (other.tag == NameTag.Player && frame == FRAME_OK && !flagEnd && timerWait <= 0f && !flagSet)
        {
            // Reached only for the Player tag (not PLEX), after initialisation, with no pending
            // show, no end flag and the wait expired.
            flagSet = true;
            if (msgData.Type == InfoMsg.eMsgType.OneShot)
            {
                flagEnd = true;
            }
            // The wait outlasts the clear timer by TIME_ADD.
            timerWait = msgData.Time + TIME_ADD;
        }
    }
}
