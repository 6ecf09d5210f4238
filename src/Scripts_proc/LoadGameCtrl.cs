/*
 * Shows the save-slot list on the title screen and lets the player start, create or delete a save.
 * OpenLoadGame calls SaveDataCtrl.LoadData for each of the SaveDataCtrl.COUNT_GAMEFILES slots and
 * stores SysData.GetLoadGameInfo in ListGameInfo, then builds the text and the cursor. Each Update
 * either handles keys or, while a delete prompt is open, waits on a SelectYNCtrl instance.
 * Confirming an empty or finished slot sets flagNewGame for MenuProc to act on; confirming a slot
 * with progress starts the game through TitleProc and ends the title menu. Close saves options and
 * deactivates the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadGameCtrl : MonoBehaviour
{
    /// <summary>新規スタートメッセージ表示処理終了</summary>
    public bool flagNewGame { get; private set; } = false;

    /// <summary>選択メニュー定数値（）</summary>
    private const float MOVEDIST_SELECT = -99f;

    /// <summary>表示テキスト：タイトル</summary>
    private const string TITLE_SET = "＜SaveData＞";

    /// <summary>メニュー項目</summary>
    public Text TextOpt;

    /// <summary>カーソル矩形オブジェクト</summary>
    public Image selector;

    /// <summary>カーソルアイコンオブジェクト</summary>
    public Image selectIcon;

    /// <summary>
    /// The SelectYN prefab is instantiated under this object when D is pressed, and msgDelData is
    /// shown with it.
    /// </summary>
    public GameObject SelectYN;

    public GameObject msgDelData;

    /// <summary>タイトルコントロールオブジェクト</summary>
    private GameObject goTitleCtrl;

    /// <summary>セーブ・ロードデータ処理スクリプト</summary>
    private SaveDataCtrl scSaveData;

    /// <summary>
    /// Set in Start, also from the TitleCtrl object; it handles the load, save and delete calls
    /// made after a choice.
    /// </summary>
    private SaveDataCtrl scGameSave;

    /// <summary>ＳＥ処理処理スクリプト</summary>
    private SeCtrlForUIProc scSeCFUI;

    private SelectYNCtrl scSelectYN;

    private GameObject goSelectYN;

    /// <summary>選択メニュー項目（以降、メニューIndex：enum）</summary>
    private enum Menus
    {
        /// <summary>
        /// The slot value is used both as the ListGameInfo index and as the LoadData or DelDataFile
        /// argument.
        /// </summary>
        data01 = 0,
        data02,
        data03,
    }

    /// <summary>選択メニュー項目（以降、メニューIndex：enum）</summary>
    private Menus selectMenu
    {
        get { return selectMenuEnt; }
        set
        {
            // Wraps out-of-range values so that ++ and -- in CheckKey cycle: ++ from data03 gives
            // 3, stored as data01, and -- from data01 gives -1, stored as data03.
            if(value >  Menus.data03)
            {
                selectMenuEnt = Menus.data01;
            }
            else if(value <  Menus.data01)
            {
                selectMenuEnt = Menus.data03;
            }
            else
            {
                selectMenuEnt = value;
            }
        }
    }

    /// <summary>カーソルアイコン初期位置</summary>
    private static readonly Vector2 INITPOS_SELECTOR = new Vector2(-60f, 138f); 

    /// <summary>カーソル矩形初期位置</summary>
    private static readonly Vector2 INITPOS_SELECTICON = new Vector2(-157f, 137f);

        /// <summary>GAMEFILENUMの桁合わせ用</summary>
    private static readonly string TAB_DATA  = "                   ";

    /// <summary>選択メニュー項目（値）</summary>
    private Menus selectMenuEnt = Menus.data01;

    /// <summary>
    /// Holds one entry per slot, added in slot order by LoadGameData, so (int)selectMenu indexes it
    /// directly.
    /// </summary>
    private List<SysData.LoadGameInfo> ListGameInfo = new List<SysData.LoadGameInfo>();

    /// <summary>
    /// While true, Update runs WorkDelSelect instead of CheckKey.
    /// </summary>
    private bool flagDelSelect = false;

    /***********************************************************/
    private void Start()
    {
        // An object named TitleCtrl must exist at Start, because Close, CheckKey and WorkDelSelect
        // use scGameSave.
        GameObject goTitle = GameObject.Find("TitleCtrl");
        scGameSave  = goTitle.GetComponent<SaveDataCtrl>();
    }

    /***********************************************************/
    private void Update()
    {
        if(flagDelSelect == true)
        {
            /** 確認メッセージ */
            WorkDelSelect();
        }
        else
        {
            CheckKey();
        }
    }

    /***********************************************************/
    /* 項目：開く                                                */
    /* 引数：なし                                                */
    /* 戻値：なし                                                */
    /***********************************************************/
    public void OpenLoadGame()
    {
        /**--------------------------*/
        /** ＣＳ・属性取得           */
        if(scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }

        /**--------------------------*/
        /** オープン                 */
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);

        // Reset on every open, so MenuProc only sees a flagNewGame set during this visit.
        this.flagNewGame = false;

        this.msgDelData.SetActive(false);

        // Looked up once and kept. If no TitleCtrl exists, the list does not open.
        if(goTitleCtrl == null)
        {
            goTitleCtrl = GameObject.Find("TitleCtrl");
        }

        if(goTitleCtrl != null)
        {
            scSaveData = goTitleCtrl.GetComponent<SaveDataCtrl>();

            gameObject.SetActive(true);

            Vector3 pos = Camera.main.transform.position;

            gameObject.transform.position 
                    = new Vector3(pos.x, pos.y, transform.position.z);

            /** カーソル位置初期ｾｯﾄ	 */
            SetCursor();

            // Slot info must be loaded before SetText reads ListGameInfo through GetStrGameData.
            // SetCursor above uses the slot kept from the last visit, since selectMenu is not
            // reset here.
            LoadGameData();

            TextOpt.gameObject.SetActive(true);
            SetText(false);
        }
    }

    /***********************************************************/
    /* 項目：	Close		                                     */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void Close()
    {
        // Options are saved whenever the list closes, whether by confirm or by back.
        scGameSave.SaveOption();

        TextOpt.gameObject.SetActive(false);

        gameObject.SetActive(false);
    }

    /***********************************************************/
    private void CheckKey()
    {
        if(InfoKey.OnUp == true)
        {
            /** サウンド	**/
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);

            /**	選択メニュー -- */
            selectMenu--;

            /** カーソル	 */
            SetCursor();
        }
        else if(InfoKey.OnDown == true)
        {
            /** サウンド	**/
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);

            /**	選択メニュー ++ */
            selectMenu++;

            /** カーソル	 */
            SetCursor();
        }
        else if((InfoKey.OnBtnA == true)
                || (InfoKey.OnReturn == true))
        {
            /** サウンド	**/
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);

            // Needs LoadGameData to have filled ListGameInfo for the selected slot.
            SysData.LoadGameInfo workGameInfo = this.ListGameInfo[(int)selectMenu];

            // An empty slot is loaded and marked as a new game; MenuProc opens the new-game screen
            // after this list closes.
            if(workGameInfo.CheckVoid() == true)
            {
                /** 新しくゲーム・データを作る */
                this.flagNewGame = true;

                scGameSave.LoadData((int)selectMenu);
            }
            else if(workGameInfo.CheckEnding() == true)
            {
                /** 新しくゲーム・データを作る */
                this.flagNewGame = true;

                // A finished save also starts a new game, and SysData.ClearData(true) is called
                // after loading it.
                scGameSave.LoadData((int)selectMenu);

                /** 一旦ｸﾘｱ・完成図ｸﾘｱ情報を覚える */
                SysData.ClearData(true);
            }
            else
            {
                /** ゲーム開始・データあり */
                scGameSave.LoadData((int)selectMenu);

                // A save with progress starts at once, and the title menu object MenuCtrlT is told
                // to end through FlagEnd.
                goTitleCtrl.GetComponent<TitleProc>().StartGame();

                GameObject goMenu = GameObject.Find("MenuCtrlT");
                if(goMenu != null)
                {
                    goMenu.GetComponent<MenuProc>().FlagEnd = true;
                }
                }

            // Closes in all three cases, which lets MenuProc's Update see that the sub-menu has
            // finished.
            Close();
        }
        else if((InfoKey.OnBtnB == true)
                || (InfoKey.OnEsc == true))
        {
            /** サウンド	**/
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);

            /** BackToTitle	*/
            Close();
        }

        else if(InfoKey.OnBtnD == true)
        {
            // D opens a delete prompt. It cuts the text down to slot labels, hides the icon and
            // shows the message, and Update then switches to WorkDelSelect.
            goSelectYN = Instantiate(SelectYN, transform);
            scSelectYN = goSelectYN.GetComponent<SelectYNCtrl>();
            SetText(true);

            selectIcon.enabled = false;

            msgDelData.SetActive(true);

            flagDelSelect = true;
        }
    }

    /***********************************************************/
    /* 項目：SetCursor                                         */
    /* 引数：なし                                                */
    /* 戻値：なし                                                */
    /***********************************************************/
    private void SetCursor()
    {
        /** メニュー選択位置 ***/
        float selectpos = ((int)selectMenu * MOVEDIST_SELECT);

        /** ｱｲｺﾝ */
        float posX = transform.position.x + INITPOS_SELECTICON.x;
        // For example, data03 gives 2 × -99 = -198 on y.
        float posY = transform.position.y + INITPOS_SELECTICON.y + selectpos;

        RectTransform selectIconRect
                    = selectIcon.GetComponent<RectTransform>();
        selectIconRect.anchoredPosition = new Vector2(posX, posY);

        /*--- 矩形 ---*/
        posX = transform.position.x + INITPOS_SELECTOR.x;
        posY = transform.position.y + INITPOS_SELECTOR.y + selectpos;

        RectTransform selectorRect = selector.GetComponent<RectTransform>();
        selectorRect.anchoredPosition = new Vector2(posX, posY);
    }

    /// <summary>
    /// Both layouts add three World.RETURN per slot. The short form gives "Dn" and two returns; the
    /// full form gives the two lines from GetStrGameData. This keeps the rows in the same places.
    /// </summary>
    private void SetText(bool onlyLeft)
    {
        string WkOpt = "";

        /** タイトル */
        WkOpt = WkOpt + TITLE_SET + World.RETURN;

        /** メッセージ設定 */
        for(int i = 0 ; i < SaveDataCtrl.COUNT_GAMEFILES ; i++)
        {
            if(onlyLeft == true)
            {
                WkOpt = WkOpt + "D"+(i+1).ToString() + World.RETURN + World.RETURN;
            }
            else
            {
                WkOpt = WkOpt + "DATA"
                            + (i+1).ToString()
                            + " 　　　    　　"
                            + GetStrGameData(i);
            }

            WkOpt = WkOpt + World.RETURN;
        }

        // The build version from Application.version ends the text.
        WkOpt = WkOpt + " GameVersion: " + Application.version;

        TextOpt.text = WkOpt;
    }

    /***********************************************************/
    /* 項目：GetStrGameData                                      */
    /* 引数：データ番号                                          */
    /* 戻値：表示文字列                                          */
    /***********************************************************/
    private string GetStrGameData(int index)
    {
        string returnStr = "";

        // An index outside the slot range returns an empty string.
        if(index >= 0 && index < SaveDataCtrl.COUNT_GAMEFILES)
        {
            SysData.LoadGameInfo workGameInfo = this.ListGameInfo[index];

            // An empty slot shows placeholder lines. Otherwise it shows the Date, then
            // GetStrCPInfo indented with TAB_DATA.
            if(workGameInfo.CheckVoid() == true)
            {
                returnStr = returnStr + "なし" + World.RETURN;
                returnStr = returnStr + TAB_DATA + "（新しくゲームを始めます）" + World.RETURN;
            }
            else
            {
                returnStr = returnStr + workGameInfo.Date + World.RETURN;
                returnStr = returnStr + TAB_DATA + " " + workGameInfo.GetStrCPInfo() + World.RETURN;
            }
        }
        return returnStr;
    }

    /* 
     * load files in title
     * */
    private void LoadGameData()
    {
        // Cleared first so that repeated opens do not append. Each LoadData(i) sets the SysData
        // state that GetLoadGameInfo then reads, so the two calls must stay paired in this order.
        this.ListGameInfo.Clear();

        for(int i = 0 ; i < SaveDataCtrl.COUNT_GAMEFILES ; i++)
        {
            scSaveData.LoadData(i);
            this.ListGameInfo.Add(SysData.GetLoadGameInfo());
        }
    }

    /***********************************************************/
    /* 項目：	WorkDelSelect		                             */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void WorkDelSelect()
    {
        // Waits until the prompt reports FlagEnd. Yes deletes the slot file and clears the cached
        // entry, and the text rebuilt below then reflects the change.
        if(scSelectYN.FlagEnd == true)
        {
            /*=== Yes/No 判定 ===*/
            if(scSelectYN.flamePos == SelectYNCtrl.FramePoss.Yes)
            {
                /** サウンド	**/
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);

                /*=== データ削除処理 ===*/
                scGameSave.DelDataFile((int)selectMenu);

                /* リストをクリア */
                this.ListGameInfo[(int)selectMenu].Clear();
            }

            // Whatever the answer, the prompt is destroyed and the normal view and key handling
            // come back.
            Destroy(this.goSelectYN);

            msgDelData.SetActive(false);

            SetText(false);

            selectIcon.enabled = true;

            flagDelSelect = false;
        }
    }
}
