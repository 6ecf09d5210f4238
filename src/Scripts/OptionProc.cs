/*
 * Runs the settings menu both on the title screen and in game, depending on isTitle. OpenMenu
 * centres it on the camera and draws the text, and Update handles keys; each change is written
 * straight into Option and the text is redrawn. In game, mode and BGM changes take effect at once
 * through CharCtrl and GameProc, while on the title the game-mode row is hidden and skipped. Close
 * saves the options and only then applies full screen; closing from the key row sets flagKeyConf.
 */
using UnityEngine;
using UnityEngine.UI;

/* Optionｺﾝﾄﾛｰﾗ */
public class OptionProc : MonoBehaviour
{
    /* 定数 */
    private enum menus
    {
        /// <summary>
        /// Order matters: the integer value times MOVEDIST_SELECT gives each row's cursor offset.
        /// </summary>
        game = 0,
        screen,
        volBgm,
        volSe,
        key,
    }
    private static readonly string[] strCont = {
        ("ゲームモード※" + "\u3000\u3000      "),
        ("スクリーンモード" + "\u3000\u3000\u3000  "),
        ("Volume BGM" + "\u3000\u3000\u3000\u3000\u3000  "),
        ("Volume SE" + "\u3000 \u3000\u3000\u3000\u3000\u3000 "),
        ("キーせってい" + "\u3000\u3000\u3000\u3000\u3000  ") };

    const float MOVEDIST_SELECT = -33;  // 選択ｶｰｿﾙの幅
    const string TITLE_SET = (@"＜Settings＞ ") + "\u3000\u3000\u3000" + (@"（←→で、設定）");
    const string TITLE_SET2_HEAD = (@"＜Settings＞ ") + "\u3000\u3000\u3000" + (@"（");
    const string TITLE_SET2_FOOT = (@"で、きめる）");
    /// <summary>
    /// Anchored positions for the game row; each lower row is 33 units further down.
    /// </summary>
    private static readonly Vector2
    INITPOS_SELECTOR = new Vector2(-60, 138f),
    INITPOS_SELECTICON = new Vector2(-157, 137f);

    /* public変数 */
    public bool isTitle;
    public Text TextOpt;
    public Image selector;
    public Image selectIcon;
    public GameObject sampleSE;
    public GameObject FolderSE;
    // ﾌﾟﾛﾊﾊﾞﾃｨ
    public bool flagKeyConf { get; private set; }

    /* private変数 */
    private GameProc scGameGP;
    private SaveDataCtrl scGameSave;
    private SeCtrlForUIProc scSeCFUI;
    private menus selectMenuEnt;

    /** ﾌﾟﾛﾊﾊﾞﾃｨ **/

    private menus selectMenu
    {
        get
        {
            return selectMenuEnt;
        }
        set
        {
            // On the title the game row is left out of the wrap: key + 1 becomes screen and screen
            // − 1 becomes key.
            if (isTitle)
            {
                //TITLE
                if (value > menus.key)
                {
                    selectMenuEnt = menus.screen;  // Up側限界を超えたら迂回
                }
                else if (value < (menus.screen))
                {
                    selectMenuEnt = menus.key; // Down側限界を超えたら迂回
                }
                else
                {
                    selectMenuEnt = value;
                }
            }
            else
            {
                //GAME
                if (value > menus.key)
                {
                    selectMenuEnt = menus.game;  // Up側限界を超えたら迂回
                }
                else if (value < menus.game)
                {
                    selectMenuEnt = menus.key; // Down側限界を超えたら迂回
                }
                else
                {
                    selectMenuEnt = value;
                }
            }
        }
    }

    /** ｲﾍﾞﾝﾄﾒｿｯﾄﾞ **/
    void Start()
    {
        {
            GameObject goCtrl;
            // On the title the controller is found by name and scGameGP stays null; in game it is
            // found by tag and GameProc is kept for volume updates.
            if (isTitle)
            {
                goCtrl = GameObject.Find("TitleCtrl");
            }
            else
            {
                goCtrl = GameObject.FindGameObjectWithTag(NameTag.GameController);
                scGameGP = goCtrl.GetComponent<GameProc>();
            }
            scGameSave = goCtrl.GetComponent<SaveDataCtrl>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        CheckKey();
    }

    public void OpenMenu()
    {
        // Fetched only here, so CheckKey relies on OpenMenu having run.
        if (scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);
        flagKeyConf = false;
        gameObject.SetActive(true);
        var p = (Camera.main).transform.position;
        (gameObject.transform).position = new Vector3(p.x, p.y, (transform.position).z);
        SetCursor();
        (TextOpt.gameObject).SetActive(true);
        SetText();
    }

    private void Close()
    {
        scGameSave.SaveOption();
        (TextOpt.gameObject).SetActive(false);
        gameObject.SetActive(false);
        // The screen row only changes Option; the window mode follows here on close, toggled when
        // the two differ.
        if (Option.FlagFullScreen != Screen.fullScreen)
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
    }
    /** 処理系メソッド **/
    // ｷｰﾁｪｯｸ前更新
    private void CheckKey()
    {
        if (InfoKey.OnUp)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            selectMenu--;
            SetCursor();
            SetText(); //ﾁｪｯｸで変化が終わってから
            return;
        }
        if (InfoKey.OnDown)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            selectMenu++;
            SetCursor();
            SetText();
            return;
        }
        if (InfoKey.OnLeft)
        {
            if (selectMenu == menus.game)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeGameMode(true);
                // In game, a mode change flags characters for reinitialisation.
                if (!isTitle) { CharCtrl.FlagReInit = true; }
                SetText();
                return;
            }
            else if (selectMenu == menus.screen)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.FlagFullScreen = !Option.FlagFullScreen;
                SetText();
                return;
            }
            else if (selectMenu == menus.volBgm)
            {
                // Steps by 5 with no select sound; the BGM call is skipped on the title, where
                // scGameGP is null.
                Option.VolumeBGM -= 5f;
                if (!isTitle) { scGameGP.SetBGMVolume(); }
                SetText();
                return;
            }
            else if (selectMenu == menus.volSe)
            {
                Option.VolumeSE -= 5f;
                SetText();
                // A sample sound is spawned under FolderSE after the change so the new SE volume
                // can be heard.
                PlaySE();
                return;
            }
        }
        else if (InfoKey.OnRight)
        {
            if (selectMenu == menus.game)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeGameMode(false);
                if (!isTitle) { CharCtrl.FlagReInit = true; }
                SetText();
                return;
            }
            else if (selectMenu == menus.screen)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.FlagFullScreen = !Option.FlagFullScreen;
                SetText();
                return;
            }
            else if (selectMenu == menus.volBgm)
            {
                Option.VolumeBGM += 5f;
                if (!isTitle) { scGameGP.SetBGMVolume(); }
                SetText();
                return;
            }
            else if (selectMenu == menus.volSe)
            {
                Option.VolumeSE += 5f;
                SetText();
                PlaySE();
                return;
            }
        }
        else if (InfoKey.OnBtnA || InfoKey.OnReturn)
        {
            // Confirm only acts on the key row.
            if (selectMenu == menus.key)
            {
                flagKeyConf = true;
                Close();
                return;
            }
        }
        else if (InfoKey.OnBtnB || InfoKey.OnEsc)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);
            Close();
            return;
        }
    }

    private void PlaySE() {
        Instantiate(sampleSE, FolderSE.transform);
    }

    // ｶｰｿﾙ設定
    private void SetCursor()
    {
        // ﾀｲﾄﾙは固定　この順番大事　テキストの位置にゲームモードの説明があるから
        if (isTitle && selectMenu == menus.game) selectMenu = menus.screen;
        //　座標計算
        float posYOffset = (int)selectMenu * MOVEDIST_SELECT;   //  計算軸
        // 座標計算　アイコン
        (selectIcon.GetComponent<RectTransform>()).anchoredPosition
            = new Vector2(transform.position.x + INITPOS_SELECTICON.x,
                          transform.position.y + INITPOS_SELECTICON.y + posYOffset);
        // 座標計算　カーソル
        (selector.GetComponent<RectTransform>()).anchoredPosition
            = new Vector2(transform.position.x + INITPOS_SELECTOR.x,
                          transform.position.y + INITPOS_SELECTOR.y + posYOffset);
    }

    // 表示ﾃｷｽﾄ
    private void SetText()
    {
        string strT = GetTitleLineText() + World.RETURN;
        if (isTitle)
        {
            // A blank line stands in for the game row, so the screen row stays on the second line,
            // matching the cursor offset for index 1.
            strT += World.RETURN;
        }
        else
        {
            strT += strCont[0] + Option.GetGameModeStr() + World.RETURN;
        }
        strT += strCont[1] + GetScreenStr() + World.RETURN;
        strT += strCont[2] + GetVolumeStr((int)Option.VolumeBGM) + World.RETURN;
        strT += strCont[3] + GetVolumeStr((int)Option.VolumeSE) + World.RETURN;
        strT += strCont[4] + World.RETURN;
        strT += World.RETURN;
        if (!isTitle) {
            // In game, the mode description follows after a blank line.
            strT += GetGameModeInfo();
        }

        TextOpt.text = strT;
    }
    private string GetScreenStr()
    {
        string rt = (@"< ");
        if (Option.FlagFullScreen)
        {
            rt += (@"フルスクリーン");
        }
        else
        {
            rt += (@"ウィンドウ");
        }
        rt += (@" >");
        return rt;
    }
    private string GetVolumeStr(int value) {
        string rt = (@"<");
        // Maps 0–100 onto 21 slots with a bar at value/5; for example, 50 marks the 11th slot and
        // 100 the last, and a quotient outside 0–20 shows dashes only.
        int valueCalc = value / 5;
        for (int i = 0; i < 21; i++)
        {
            if (i == valueCalc)
            {
                rt += (@"|");
            }
            else
            {
                rt += (@"-");
            }
        }
        rt += (@"> ");
        return rt;
    }
    private string GetTitleLineText() {
        string rt = TITLE_SET;
        // On the key row the hint shows the key bound to button A.
        if (selectMenu == menus.key)
        {
            string strA = (Option.KeyBtnA.ToString());
            rt = TITLE_SET2_HEAD + strA + TITLE_SET2_FOOT;
        }
        return rt;
    }
    private string GetGameModeInfo()
    {
        return (@"※" + Option.GetModeText(1) + World.RETURN
            + "\u3000" + Option.GetModeText(2));
    }
}
