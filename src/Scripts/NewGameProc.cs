/*
 * Runs the new-game setup menu. OpenMenu centres it on the main camera, draws the cursor and text,
 * and spawns a portrait of the current character; after that, Update polls keys every frame
 * through CheckKey. Up and Down cycle through three rows, Left and Right change the character or
 * game mode through Option, confirming on the Ready row starts the game, and cancelling clears
 * save data. SetText rebuilds the whole text each time and swaps the portrait when SysData reports
 * a different character, while a 0.5-second unscaled timer re-runs it so the selected row's value
 * cycles through alternate strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGameProc : MonoBehaviour
{
    /// <summary>
    /// Order matters: the integer value times MOVEDIST_SELECT gives the cursor's vertical offset,
    /// and selectMenu wraps between the first and last members.
    /// </summary>
    private enum menus
    {
        Character = 0,
        Mode,
        Ready,
    }
    /// <summary>
    /// Anchored positions for the Character row; each lower row is shifted by MOVEDIST_SELECT.
    /// </summary>
    private static readonly Vector2
    INITPOS_SELECTOR = new Vector2(-60, -27),
    INITPOS_SELECTICON = new Vector2(-157, -28);
    private const float MOVEDIST_SELECT = -33;   // 選択ｶｰｿﾙの幅
    /// <summary>
    /// Row labels padded with full-width spaces; entries 0 and 1 precede the character and mode
    /// values, entry 2 precedes the mode description on the Ready row.
    /// </summary>
    private static readonly string[] strCont = {
        (@"キャラクター" + new string('\u3000', 6)),
        (@"ゲームモード" + new string('\u3000', 6)),
        (@"じゅんびできた" + new string('\u3000', 5)) };
    private const string TITLE_GS = (@"＜Gmae Setting＞ ") + "\u3000\u3000\u3000" + (@"（");
    private const string TITLE_GS_SEL = TITLE_GS + (@"←→で、設定）");
    /// <summary>
    /// Indent for character description lines; STR_SPACE_MODE indents the second mode description
    /// line.
    /// </summary>
    private static readonly string STR_SPACE_CHAR = new string('\u3000', 16);
    private static readonly string STR_SPACE_MODE = new string('\u3000', 12);
    public Text TextOpt;
    public Image selector;
    public Image selectIcon;
    public GameObject CS_sch;
    public GameObject CS_kha;
    private GameObject goTitleCtrl;
    private SaveDataCtrl scGameSave;
    private SeCtrlForUIProc scSeCFUI;
    private menus selectMenuEnt;
    /// <summary>
    /// Character last shown as a portrait; SetText compares it with SysData to decide when to
    /// respawn the image.
    /// </summary>
    private Option.eTroubleshooter oldChar;
    private GameObject goImgChar;
    /// <summary>
    /// Counts down in unscaled seconds, and every SetText call refills it, so an animation step
    /// follows 0.5 seconds after the last redraw, including one caused by a key press.
    /// </summary>
    private float TimerTxtAnm = TIME_TXT_ANM;
    private const float TIME_TXT_ANM = 0.5f;
    private int CountTxtAnmEnt;

    /** ﾌﾟﾛﾊﾊﾞﾃｨ **/
    private menus selectMenu
    {
        get
        {
            return selectMenuEnt;
        }
        set
        {
            if (value > menus.Ready)
            {
                selectMenuEnt = menus.Character;  // Up側限界を超えたら迂回
            }
            else if (value < menus.Character)
            {
                selectMenuEnt = menus.Ready; // Down側限界を超えたら迂回
            }
            else
            {
                selectMenuEnt = value;
            }
        }
    }
    /// <summary>
    /// Wraps values above 2 to 0, so repeated += 1 gives 1, 2, 0, 1 and so on.
    /// </summary>
    private int CountTxtAnm
    {
        get
        {
            return CountTxtAnmEnt;
        }
        set
        {
            CountTxtAnmEnt = value;
            if (CountTxtAnmEnt > 2)
            {
                CountTxtAnmEnt = 0;
            }
        }
    }

    /** ｲﾍﾞﾝﾄﾒｿｯﾄﾞ **/
    void Start()
    {
        // goTitleCtrl is kept because confirming on Ready later calls TitleProc on it.
        goTitleCtrl = GameObject.Find("TitleCtrl");
        scGameSave = goTitleCtrl.GetComponent<SaveDataCtrl>();

    }

    void Update()
    {
        CheckKey();
        // Runs down to zero once per refill; SetText(true) refills it, which restarts the cycle.
        if (TimerTxtAnm > 0f)
        {
            TimerTxtAnm -= Time.unscaledDeltaTime;
            if (TimerTxtAnm <= 0f)
            {
                SetText(true);
            }
        }
    }

    public void OpenMenu()
    {
        // The sound component is fetched here only, so CheckKey relies on OpenMenu having run
        // before the first Update.
        if (scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);
        gameObject.SetActive(true);
        // Takes the camera's x and y but keeps the menu's own z.
        var p = (Camera.main).transform.position;
        (gameObject.transform).position = new Vector3(p.x, p.y, (transform.position).z);
        SetCursor();
        (TextOpt.gameObject).SetActive(true);
        SetText();
        // Recorded before spawning so the next SetText does not spawn the same portrait again.
        oldChar = SysData.GetTroubleshooter();
        SetImgChar(oldChar);
    }

    private void Close()
    {
        ClearImgChar();
        (TextOpt.gameObject).SetActive(false);
        gameObject.SetActive(false);
    }

    /** 処理系メソッド **/
    // ｷｰﾁｪｯｸ前更新
    private void CheckKey()
    {
        // Each handled key returns, so at most one action happens per frame; vertical keys are
        // checked before all others.
        if (InfoKey.OnUp)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            selectMenu--;
            SetCursor();
            SetText();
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
            // Left and Right only act on Character and Mode; on Ready they do nothing, and because
            // of the else-if chain the confirm and cancel keys are not checked in that frame.
            if (selectMenu == menus.Character)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeCharacter(true);
                SetText();
                return;
            }
            else if (selectMenu == menus.Mode)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeGameMode(true);
                SetText();
                return;
            }
        }
        else if (InfoKey.OnRight)
        {
            if (selectMenu == menus.Character)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeCharacter(false);
                SetText();
                return;
            }
            else if (selectMenu == menus.Mode)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                Option.ChangeGameMode(false);
                SetText();
                return;
            }
        }
        else if (InfoKey.OnBtnA || InfoKey.OnReturn)
        {
            // Ready starts the game, sets FlagEnd on MenuCtrlT if it exists, and closes without a
            // sound; any other row advances like Down.
            if (selectMenu == menus.Ready)
            {
                goTitleCtrl.GetComponent<TitleProc>().StartGame();
                GameObject goMenuCtrlT = GameObject.Find("MenuCtrlT");
                if (goMenuCtrlT != null)
                {
                    goMenuCtrlT.GetComponent<MenuProc>().FlagEnd = true;
                }
                Close();
                return;
            }
            else
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                selectMenu++;
                SetCursor();
                SetText();
                return;
            }
        }
        else if (InfoKey.OnBtnB || InfoKey.OnEsc)
        {
            scGameSave.ClearData();
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);
            Close();
            return;
        }
    }

    // ｶｰｿﾙ設定
    private void SetCursor()
    {
        // Example: Mode (1) gives an offset of −33, so the icon lands at the menu position plus
        // (−157, −61).
        float posYOffset = (int)selectMenu * MOVEDIST_SELECT;
        // selectIcon
        (selectIcon.GetComponent<RectTransform>()).anchoredPosition
            = new Vector2(transform.position.x + INITPOS_SELECTICON.x,
            transform.position.y + INITPOS_SELECTICON.y + posYOffset);
        // selector
        (selector.GetComponent<RectTransform>()).anchoredPosition
            = new Vector2(transform.position.x + INITPOS_SELECTOR.x,
            transform.position.y + INITPOS_SELECTOR.y + posYOffset);
    }

    // 表示ﾃｷｽﾄ
    private void SetText(bool flagTxtAnm)
    {
        Option.eTroubleshooter chkChar = SysData.GetTroubleshooter();
        // A character change since the last call replaces the portrait before the text is drawn.
        if (oldChar != chkChar)
        {
            oldChar = chkChar;
            SetImgChar(chkChar);
        }
        string strCharacter = strCont[0] + Option.GetCharacterStr(0) + World.RETURN;
        string strMode = strCont[1] + Option.GetGameModeStr(0) + World.RETURN;
        // Every redraw, animated or not, schedules the next animation step.
        TimerTxtAnm = TIME_TXT_ANM;
        if (flagTxtAnm)
        {
            CountTxtAnm += 1;
            // Only the selected row is animated; frame 0 keeps the plain strings built above.
            if (selectMenu == menus.Character && CountTxtAnm > 0)
            {
                strCharacter = strCont[0] + Option.GetCharacterStr(CountTxtAnm) + World.RETURN;
            }
            else if (selectMenu == menus.Mode && CountTxtAnm > 0)
            {
                strMode = strCont[1] + Option.GetGameModeStr(CountTxtAnm) + World.RETURN;
            }

        }
        else
        {
            // Non-animated calls, such as those after key input, restart the animation from frame
            // 0.
            CountTxtAnm = 0;
        }
        string strT = GetTitleLineText() + World.RETURN;
        strT += GetCharText(chkChar);
        strT += strCharacter;
        strT += strMode;
        strT += strCont[2] + GetModeText();

        TextOpt.text = strT;
    }
    private void SetText()
    {
        SetText(false);
    }

    private string GetTitleLineText()
    {
        string rt = TITLE_GS_SEL;
        // On Ready the hint shows the key bound to button A instead of the Left/Right hint.
        if (selectMenu == menus.Ready)
        {
            string strA = Option.KeyBtnA.ToString();
            rt = TITLE_GS + (@"ゲーム開始：") + Option.GetStrKeyNameMG(strA) + (@"）");
        }
        return rt;
    }

    private string GetCharText(Option.eTroubleshooter ts)
    {
        string rt = (@"");
        if (ts == Option.eTroubleshooter.sachi)
        {
            rt = STR_SPACE_CHAR + (@"大きな駅の地下街にある") + World.RETURN
                + STR_SPACE_CHAR + (@"書店の店員さん") + World.RETURN;
            // On Ready the second pair of description lines is swapped for other text; the first
            // pair stays.
            if (selectMenu == menus.Ready)
            {
                rt += STR_SPACE_CHAR + (@"おとなしい自動ドア") + World.RETURN
                + STR_SPACE_CHAR + (@"おいしかったおひるごはん") + World.RETURN2;
            }
            else
            {
                rt += STR_SPACE_CHAR + (@"動きがすばやく") + World.RETURN
                + STR_SPACE_CHAR + (@"空中ジャンプが使えます") + World.RETURN2;
            }

        }
        else if (ts == Option.eTroubleshooter.kyoha)
        {
            rt = STR_SPACE_CHAR + (@"十二番目にわるいゆめの") + World.RETURN
                + STR_SPACE_CHAR + (@"しいくがかり") + World.RETURN;
            if (selectMenu == menus.Ready)
            {
                rt += STR_SPACE_CHAR + (@"あたまの上にはそら") + World.RETURN
                + STR_SPACE_CHAR + (@"色つきの景色とうごくあし") + World.RETURN2;
            }
            else
            {
                rt += STR_SPACE_CHAR + (@"なげあみを使ってはなれた") + World.RETURN
                + STR_SPACE_CHAR + (@"場所のものを取れます") + World.RETURN2;
            }

        }
        else
        {
            // Any other character gets line breaks only.
            rt = World.RETURN2 + World.RETURN2 + World.RETURN;
        }
        return rt;
    }
    private string GetModeText()
    {
        string rt = (@"");
        if (Option.GameMode == Option.GameModes.Sheep)
        {
            rt = Option.GetModeText(1) + World.RETURN
                + STR_SPACE_MODE + Option.GetModeText(2) + World.RETURN;
        }
        else if (Option.GameMode == Option.GameModes.Goat)
        {
            rt = Option.GetModeText(1) + World.RETURN
                + STR_SPACE_MODE + Option.GetModeText(2) + World.RETURN;
        }
        // Modes other than Sheep and Goat give an empty description.
        return rt;
    }

    private void SetImgChar(Option.eTroubleshooter ts)
    {
        // The old portrait is always removed first; a character with no matching prefab leaves
        // none.
        ClearImgChar();
        if (ts == Option.eTroubleshooter.sachi)
        {
            // Spawned as a child of the menu, so it moves and hides with it.
            goImgChar = Instantiate(CS_sch, transform);
        }
        else if (ts == Option.eTroubleshooter.kyoha)
        {
            goImgChar = Instantiate(CS_kha, transform);
        }
    }

    private void ClearImgChar()
    {
        DestroyImmediate(goImgChar);
    }
}
