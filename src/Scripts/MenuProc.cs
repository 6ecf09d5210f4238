/*
 * Runs the menu both on the title screen and in game. OpenMenu centres it on the main camera,
 * picks one of three item lists and resets the cursor. After that, each Update either reads keys
 * or waits for an opened sub-menu to finish. The chosen item is held in selectMenu in game or in
 * selectMenuTitle on the title screen. IncSelectMenu and DecSelectMenu step it, GetValSelectMenu
 * turns it into a row index and SetCursor moves the cursor to that row. Decision opens the option
 * or load-game sub-menu by setting flagSubMenu plus a one-shot flag, and CheckKey reads that flag
 * after the sub-menu closes to chain into key setup or a new game. Close hides the texts, clears
 * the menu state in GameInfo, can trigger a retry or a return home, and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

/**************************/
/*						*/
/*	メニュー画面表示処理	*/
/*						*/
/**************************/
public class MenuProc : MonoBehaviour
{
    /// <summary>
    /// The row order of each list must match GetValSelectMenu: under the header line, the title
    /// list has start, option and exit as rows 0 to 2.
    /// </summary>
    private static readonly string TXT_MENU_TITLE =
                                  " －－MENU－－" + SaveDataCtrl.CRLF
                                + "ゲームをはじめる" + SaveDataCtrl.CRLF
                                + "オプション" + SaveDataCtrl.CRLF
                                + "ゲームをおわる";

    /// <summary>
    /// Used when flagHome is set; it has three items and no home-return row, so GetValSelectMenu
    /// puts title at row 2.
    /// </summary>
    private static readonly string TXT_MENU_HOME =
                                  " －－MENU－－" + SaveDataCtrl.CRLF
                                + "やりなおし" + SaveDataCtrl.CRLF
                                + "オプション" + SaveDataCtrl.CRLF
                                + "タイトルへもどる";

    /// <summary>
    /// Four items, so title sits at row 3 here.
    /// </summary>
    private static readonly string TXT_MENU_NORMAL =
                                  " －－MENU－－" + SaveDataCtrl.CRLF
                                + "やりなおし" + SaveDataCtrl.CRLF
                                + "オプション" + SaveDataCtrl.CRLF
                                + "きょてんへもどる" + SaveDataCtrl.CRLF
                                + "タイトルへもどる";

    /*=== Type ===*/
    private enum Menus
    {
        /// <summary>
        /// These numeric values are not screen rows. GetValSelectMenu maps each value to a row
        /// separately for each context. The title list uses gameStart, option and gameExit; the
        /// in-game lists use retry, option, home and title.
        /// </summary>
        retry = 0,			//0
        option = 1,			//1
        home = 2,			//2
        title = 3,			//3
        gameStart = 4,		//4
        gameExit = 5,		//5
    };

    private enum eCLWork
    {
        /// <summary>
        /// Extra action Close takes after hiding the menu: none, GameInfo.SetStateMiss for retry,
        /// or GameInfo.SetStateHomeBack for homeBack.
        /// </summary>
        none = 0,			// 0:無し
        retry = 1,				// リトライ（リスポーン）
        homeBack = 2,			// ホームポイント帰還
    };

    /// <summary>
    /// Selects title behaviour: a different item list, the selectMenuTitle field, a different set
    /// of sub-menus checked in Update, and B or D cannot close the menu.
    /// </summary>
    public bool isTitle;

    /*=== OBJECT ===*/
    public  Text  TextMn;
    public  Text  TextGuide;
    public  Image selector;			//矩形
    public  Image selectIcon;		//ｶｰｿﾙ

    public  Image ImageOptBack;
    public  Image optSelector;		//矩形
    public  Image keySelector;		//矩形

    public  GameObject optionCtrl;
    public  GameObject keySetCtrl;
    public  GameObject loadGameCtrl;
    public  GameObject newGameCtrl;
    public  GameObject infoCtrl;
    public  GameObject guideCtrl;

    /*=== 座標・変位 ===*/
    private static readonly Vector2 INITPOS_SELECTOR = new Vector2(-290f, 127f);
    private static readonly Vector2 INITPOS_SELECTICON = new Vector2(-404f, 127f);
    /// <summary>
    /// The y offset per row; for example, row 3 adds 3 × -40 = -120 to the initial y.
    /// </summary>
    private static readonly float  MOVEDIST_SELECT = -40f;

    /*=== 状態制御関連初期値 ===*/
    private SeCtrlForUIProc scSeCFUI;
    /// <summary>
    /// OpenMenu sets this to true on the Home stage or when SysData.ThisData.NewStage is below
    /// Stage2. It decides between the three-row and the four-row cycle.
    /// </summary>
    private bool flagHome   = false;	//ホーム表示の時のみに使用

    private Menus selectMenu;
    private Menus selectMenuTitle;

    /// <summary>
    /// While true, Update only watches the sub-menu objects and ignores menu keys.
    /// </summary>
    private bool flagSubMenu = false;

    /// <summary>
    /// Set when Decision opens the option or the load-game screen. CheckKey reads it on the first
    /// frame after Update sees that all sub-menus are closed, and then decides whether to chain
    /// into key setup or a new game.
    /// </summary>
    private bool flagOptionEnd = false;
    private bool flagLoadGameEnd = false;

    /// <summary>
    /// Set by Decision for the title item, or by LoadGameCtrl when a saved game starts. Update
    /// calls Close on the first frame where flagSubMenu is false, and OpenMenu resets it.
    /// </summary>
    public bool FlagEnd { get;set; } = false;

    /// <summary>
    /// Close sets this to true and OpenMenu resets it, so other scripts can see that the menu has
    /// shut.
    /// </summary>
    public bool FlagMenuClose { get; set; } = false;


    /*************************************************************/
    private void Update()
    {
        // The title screen watches loadGameCtrl and the in-game menu watches infoCtrl; both watch
        // the option, key-set and new-game objects. The sub-menu counts as finished only when
        // every watched object is inactive.
        if(this.flagSubMenu == true)
        {
            bool flagEndOption = false;

            if(this.isTitle == true)
            {
                if(optionCtrl.activeSelf == false && keySetCtrl.activeSelf == false
                    && loadGameCtrl.activeSelf == false && newGameCtrl.activeSelf == false)
                {
                    flagEndOption = true;
                }
            }
            else
            {
                if(optionCtrl.activeSelf == false && keySetCtrl.activeSelf == false
                    && infoCtrl.activeSelf == false && newGameCtrl.activeSelf == false)
                {
                    flagEndOption = true;
                }
            }

            if(flagEndOption == true)
            {
                // Hides the sub-menu backdrop and selectors, moves the cursor back and restores
                // the menu hints. Any pending chain flag is handled by CheckKey on the next frame.
                this.flagSubMenu = false;

                this.ImageOptBack.enabled = false;
                this.optSelector.enabled = false;
                this.keySelector.enabled = false;

                SetCursor();
                guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.menu);
            }
        }
        else
        {
            // FlagEnd is checked before input, so on the frame it is seen the menu closes without
            // reading keys.
            if(this.FlagEnd == true)
            {
                Close();
            }
            else
            {
                CheckKey();
            }
        }
    }

    /***********************************************************/
    /* 項目：	Close		                                     */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void Close()
    {
        // The plain close takes no follow-up action.
        Close(eCLWork.none);
    }

    /***********************************************************/
    /* 項目：	Close		                                     */
    /* 引数：	クローズ時処理情報		                         */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void Close(eCLWork clWork)
    {
        // GameInfo.SetStateMenu(false) undoes the SetStateMenu(true) from OpenMenu, and it runs
        // before any retry or home-return state is set.
        this.FlagMenuClose = true;

        TextMn.gameObject.SetActive(false);
        TextGuide.gameObject.SetActive(false);

        GameInfo.SetStateMenu(false);

        /*--- ワーク処理 ---*/
        if(clWork == eCLWork.retry)
        {
            GameInfo.SetStateMiss();
        }
        else if(clWork == eCLWork.homeBack)
        {
            GameInfo.SetStateHomeBack();
        }

        // Deactivating the object stops Update until OpenMenu activates it again.
        gameObject.SetActive(false);
    }

    /***********************************************************/
    /* 項目：	オプション設定メニュー生成	                     */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    public void OpenMenu()
    {
        // Must be called before the menu runs, because it is the only place that fetches scSeCFUI,
        // which CheckKey uses.
        GameInfo.SetStateMenu(true);

        /** CS・属性取得 **/
        if(scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }

        /** オープン **/
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);

        gameObject.SetActive(true);

        // Centres the menu on the camera's x and y and keeps its own z.
        Vector3 pos = Camera.main.transform.position;
        gameObject.transform.position
            = new Vector3(pos.x, pos.y, transform.position.z);

        TextMn.gameObject.SetActive(true);

        if(this.isTitle == true)
        {
            TextMn.text = TXT_MENU_TITLE;
        }
        else
        {
            // Shows the three-item list on the Home stage or before Stage2 is reached; otherwise
            // it shows the list with the home-return entry.
            if(GameInfo.StageNum == GameInfo.SNum.Home || SysData.ThisData.NewStage < (int)GameInfo.SNum.Stage2)
            {
                TextMn.text = TXT_MENU_HOME;
                flagHome = true;
            }
            else
            {
                TextMn.text = TXT_MENU_NORMAL;
                flagHome = false;
            }
        }

        TextGuide.gameObject.SetActive(true);

        ImageOptBack.enabled = false;
        optSelector.enabled = false;
        keySelector.enabled = false;

        // Each open starts on the first item, gameStart or retry. Only the field for the current
        // context is reset.
        InitSelectMenu();

        SetCursor();

        guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.menu);

        // Cleared so that a FlagEnd left over from the last use does not close the menu straight
        // away.
        FlagEnd = false;

        FlagMenuClose = false;
    }

    /***********************************************************/
    private void CheckKey()
    {
        //--- オプションサブメニュー設定 ---
        //- キー設定メニューオープン
        if(flagOptionEnd == true)
        {
            // Runs on the first frame after the option screen has closed. If
            // OptionProc.flagKeyConf was set there, the key-setup screen opens and Update goes
            // back to waiting on sub-menus.
            flagOptionEnd = false;

            if((optionCtrl.GetComponent<OptionProc>().flagKeyConf == true))
            {
                ImageOptBack.enabled = true;
                keySelector.enabled = true;

                keySetCtrl.GetComponent<KeySetProc>().OpenMenu();
                guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.setKey);

                flagSubMenu = true;
            }
        }
        //--- タイトルサブメニュー ---
        //- セーブデータ情報
        else if(flagLoadGameEnd == true)
        {
            // After the save list closes, LoadGameCtrl.flagNewGame is true if an empty or finished
            // slot was chosen, and the new-game screen opens.
            flagLoadGameEnd = false;

            if(loadGameCtrl.GetComponent<LoadGameCtrl>().flagNewGame == true)
            {
                ImageOptBack.enabled = true;
                optSelector.enabled = true;

                newGameCtrl.GetComponent<NewGameProc>().OpenMenu();
                guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.newGame);
                flagSubMenu = true;
            }
        }

        //--- サブメニュー非起動中 ---
        if(flagSubMenu == false)
        {
            // Up and Down wrap around the list; each plays the select sound, steps the selection
            // and moves the cursor.
            if(InfoKey.OnUp == true)
            {
                /** サウンド	**/
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);

                /**	選択メニュー -- */
                DecSelectMenu();

                /** カーソル	 */
                SetCursor();
            }
            else if(InfoKey.OnDown == true)
            {
                /** サウンド	**/
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);

                /**	選択メニュー ++ */
                IncSelectMenu();

                /** カーソル	 */
                SetCursor();
            }
            else if((InfoKey.OnBtnA == true)
                    || (InfoKey.OnReturn == true))
            {

                /** 決定	 */
                Decision();
            }
            else if((InfoKey.OnBtnB == true)
                    || (InfoKey.OnBtnD == true))
            {
                // On the title screen B and D do nothing, but Esc below still closes the menu.
                if(this.isTitle == false)
                {
                    /** サウンド	**/
                    scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);

                    /** クローズ	*/
                    Close();
                }
            }
            else if(InfoKey.OnEsc == true)
            {
                /** サウンド	**/
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);

                /** クローズ	*/
                Close();
            }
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
        float selectpos = (GetValSelectMenu() * MOVEDIST_SELECT);

        /** ｱｲｺﾝ */
        float posX = transform.position.x + INITPOS_SELECTICON.x;
        // The icon and the rectangle share the same row offset. For example, row 2 gives 2 × -40 =
        // -80, so the icon's y is the transform y + 127 - 80, which is the transform y + 47.
        float posY = transform.position.y + INITPOS_SELECTICON.y + selectpos;

        RectTransform selectIconRect = selectIcon.GetComponent<RectTransform>();
        selectIconRect.anchoredPosition = new Vector2(posX, posY);

        /*--- 矩形 ---*/
        posX = transform.position.x + INITPOS_SELECTOR.x;
        posY = transform.position.y + INITPOS_SELECTOR.y + selectpos;

        RectTransform selectorRect = selector.GetComponent<RectTransform>();
        selectorRect.anchoredPosition = new Vector2(posX, posY);
    }

    /***********************************************************/
    /* 項目：	選択メニュー項目決定		                     */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void Decision()
    {
        /*-----------------------*/
        /** 選択位置判定	 */
        Menus selectMenuWk;

        // The title screen and the in-game menu keep separate selection fields.
        if(this.isTitle == true)
        {
            selectMenuWk = this.selectMenuTitle;
        }
        else
        {
            selectMenuWk = selectMenu;
        }

        // retry and home close the menu with a follow-up action. option and gameStart open a
        // sub-menu and arm the matching one-shot flag. title calls GameProc.TitleBack and sets
        // FlagEnd so the next Update closes the menu. gameExit calls Application.Quit.
        switch(selectMenuWk)
        {
            /** やり直し */
            case Menus.retry:
                /** Menu Close */
                Close(eCLWork.retry);
                break;

            /** オプション */
            case Menus.option:
                // The backdrop and option selector appear with the option screen; Update hides
                // them again once it closes.
                ImageOptBack.enabled = true;
                optSelector.enabled = true;

                optionCtrl.GetComponent<OptionProc>().OpenMenu();
                guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.oution);

                flagSubMenu = true;
                flagOptionEnd = true;

                break;

            /** ホームポイントに戻る */
            case Menus.home:
                Close(eCLWork.homeBack);
                break;

            /** タイトルに戻る */
            case Menus.title:
                // Needs an object tagged NameTag.GameController that carries a GameProc.
                GameObject gameController = GameObject.FindGameObjectWithTag(NameTag.GameController);
                GameProc gameproc = gameController.GetComponent<GameProc>();

                gameproc.TitleBack();

                // The menu closes on the next Update, not here.
                FlagEnd = true;
                break;

            /*--- タイトル ---*/
            /** ゲーム終了 */
            case Menus.gameExit:
                Application.Quit();
                break;

            /*--- タイトル ---*/
            /** ゲーム開始 */
            case Menus.gameStart:
                // Opens the save-slot list. flagLoadGameEnd lets CheckKey chain to the new-game
                // screen after the list closes.
                ImageOptBack.enabled = true;
                optSelector.enabled = true;

                loadGameCtrl.GetComponent<LoadGameCtrl>().OpenLoadGame();
                guideCtrl.GetComponent<MenuGuidePloc>().SetText(MenuGuidePloc.StateKey.loadGame);

                flagSubMenu = true;
                flagLoadGameEnd = true;
                break;

            default:
                break;
        }
    }

    /***********************************************************/
    /* 項目：	InitSelectMenu                                   */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void InitSelectMenu()
    {
        // Only the selection field for the current context is reset.
        if(this.isTitle == true)
        {
            selectMenuTitle = Menus.gameStart;
        }
        else
        {
            selectMenu = Menus.retry;
        }
    }

    /***********************************************************/
    /* 項目：IncSelectMenu                                       */
    /* 引数：なし                                                */
    /* 戻値：なし                                                */
    /***********************************************************/
    private void IncSelectMenu()
    {
        // The title cycle wraps: gameStart, then option, then gameExit, then back to gameStart.
        if(this.isTitle == true)
        {
            switch(selectMenuTitle)
            {
                case Menus.gameStart:
                    selectMenuTitle = Menus.option;
                    break;
                case Menus.option:
                    selectMenuTitle = Menus.gameExit;
                    break;
                case Menus.gameExit:
                    selectMenuTitle = Menus.gameStart;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // The short list skips home: retry, then option, then title, then back to retry.
            if(flagHome == true)
            {
                switch(selectMenu)
                {
                    case Menus.retry:
                        selectMenu = Menus.option;
                        break;
                    case Menus.option:
                        selectMenu = Menus.title;
                        break;
                    case Menus.title:
                        selectMenu = Menus.retry;
                        break;
                }
            }
            else
            {
                // The full list cycles retry, option, home, title, then back to retry.
                switch(selectMenu)
                {
                    case Menus.retry:
                        selectMenu = Menus.option;
                        break;
                    case Menus.option:
                        selectMenu = Menus.home;
                        break;
                    case Menus.home:
                        selectMenu = Menus.title;
                        break;
                    case Menus.title:
                        selectMenu = Menus.retry;
                        break;
                }
            }
        }
    }

    /***********************************************************/
    /* 項目：	DecSelectMenu		                             */
    /* 引数：	なし		                                     */
    /* 戻値：	なし		                                     */
    /***********************************************************/
    private void DecSelectMenu()
    {
        // Steps backwards through the same cycles; for example, Up on gameStart wraps to gameExit.
        if(this.isTitle == true)
        {
            switch(selectMenuTitle)
            {
                case Menus.gameStart:
                    selectMenuTitle = Menus.gameExit;
                    break;
                case Menus.option:
                    selectMenuTitle = Menus.gameStart;
                    break;
                case Menus.gameExit:
                    selectMenuTitle = Menus.option;
                    break;
                default:
                    break;
            }
        }
        else
        {
            if(flagHome == true)
            {
                switch(selectMenu)
                {
                    case Menus.retry:
                        selectMenu = Menus.title;
                        break;
                    case Menus.option:
                        selectMenu = Menus.retry;
                        break;
                    case Menus.title:
                        selectMenu = Menus.option;
                        break;
                }
            }
            else
            {
                switch(selectMenu)
                {
                    case Menus.retry:
                        selectMenu = Menus.title;
                        break;
                    case Menus.option:
                        selectMenu = Menus.retry;
                        break;
                    case Menus.home:
                        selectMenu = Menus.option;
                        break;
                    case Menus.title:
                        selectMenu = Menus.home;
                        break;
                }
            }
        }
    }

    /***********************************************************/
    /* 項目：	GetValSelectMenu                                  */
    /* 引数：	なし		                                     */
    /* 戻値：	選択位置		                                 */
    /***********************************************************/
    private float GetValSelectMenu()
    {
        // Gives the screen row for SetCursor and must follow the text order; for example, title is
        // 2 in the short list and 3 in the full one. Any value not in the current list maps to 0.
        float val = 0;

        if(this.isTitle == true)
        {
            switch(selectMenuTitle)
            {
                case Menus.gameStart:
                    val = 0;
                    break;
                case Menus.option:
                    val = 1;
                    break;
                case Menus.gameExit:
                    val = 2;
                    break;
                default:
                    val = 0;
                    break;
            }
        }
        else if(flagHome == true)
        {
            switch(selectMenu)
            {
                case Menus.retry:
                    val  = 0;
                    break;
                case Menus.option:
                    val = 1;
                    break;
                case Menus.title:
                    val = 2;
                    break;
                default:
                    val = 0;
                    break;
            }
        }
        else
        {
            switch(selectMenu)
            {
                case Menus.retry:
                    val  = 0;
                    break;
                case Menus.option:
                    val = 1;
                    break;
                case Menus.home:
                    val = 2;
                    break;
                case Menus.title:
                    val = 3;
                    break;
                default:
                    val = 0;
                    break;
            }
        }

        return val;
    }
}
