/*
 * Builds the key-hint text for each menu state and writes it into one UI Text. SetText chooses the
 * lines for the given StateKey and joins them with World.RETURN2 or World.RETURN. Each of the four
 * helpers puts a label in front of the button name that Option.GetStrKeyNameMG returns for
 * Option.KeyBtnA, KeyBtnB or KeyBtnD.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGuidePloc : MonoBehaviour
{
    private static readonly string STR_SELE = "えらぶ：↑↓";

    /*=== Type ===*/
    public enum StateKey
    {
        menu = 0,				//0
        oution = 1,				//1
        setKey = 2,				//2
        info = 3,				//3
        loadGame = 4,				//4
        newGame = 5,			//5
    };

    /// <summary>
    /// When true, the menu state leaves out the back hint, so the title menu shows only the select
    /// and confirm lines.
    /// </summary>
    public bool isTitle;

    /*=== OBJECT ===*/
    public  Text  TextGuide;

    /**************************************/
    public void SetText(StateKey state)
    {
        // Starts empty, so any StateKey other than the six handled values leaves TextGuide blank.
        string dataStr = "";

        if(state == StateKey.menu)
        {
            dataStr = dataStr + STR_SELE + World.RETURN2;
            dataStr = dataStr + this.GetStrKeyAtk1() + World.RETURN2;

            if(isTitle == false)
            {
                dataStr = dataStr + this.GetStrKeyAtk2R();
            }
        }
        else if(state == StateKey.oution)
        {
            dataStr = dataStr + STR_SELE + World.RETURN2;
            dataStr = dataStr + this.GetStrKeyAtk2R();
        }
        else if(state == StateKey.setKey)
        {
            dataStr = dataStr + STR_SELE;
        }
        else if(state == StateKey.info)
        {
            dataStr = dataStr + this.GetStrKeyAtk1R() + World.RETURN2;
            dataStr = dataStr + this.GetStrKeyAtk2R();
        }
        else if(state == StateKey.loadGame)
        {
            dataStr = dataStr + STR_SELE + World.RETURN2;
            // After the first line, the load-game hints are joined with World.RETURN rather than
            // World.RETURN2, so four entries fit: select, confirm, back and the KeyBtnD line.
            dataStr = dataStr + this.GetStrKeyAtk1() + World.RETURN;
            dataStr = dataStr + this.GetStrKeyAtk2R() + World.RETURN;
            dataStr = dataStr + this.GetStrKeyMenu();
        }
        else if(state == StateKey.newGame)
        {
            dataStr = dataStr + STR_SELE + World.RETURN2;
            dataStr = dataStr + this.GetStrKeyAtk2R();
        }

        TextGuide.text = dataStr;
    }

    public string GetStrKeyAtk1()
    {
        /*--------------------------*/
        /** キー設定から取得身とき	*/
        return ("きめる：" + Option.GetStrKeyNameMG(Option.KeyBtnA.ToString()));
    }

    /// <summary>
    /// Uses the same button as GetStrKeyAtk1 (KeyBtnA) but with the back label, because the info
    /// screen is left with button A.
    /// </summary>
    public string GetStrKeyAtk1R()
    {
        /*--------------------------*/
        /** キー設定から取得身とき	*/
        return ("もどる：" + Option.GetStrKeyNameMG(Option.KeyBtnA.ToString()));
    }

    public string GetStrKeyAtk2R()
    {
        /*--------------------------*/
        /** キー設定から取得身とき	*/
        return ("もどる：" + Option.GetStrKeyNameMG(Option.KeyBtnB.ToString()));
    }

    public string GetStrKeyMenu()
    {
        /*--------------------------*/
        /** キー設定から取得身とき	*/
        return ("けす：" + Option.GetStrKeyNameMG(Option.KeyBtnD.ToString()));
    }
}
