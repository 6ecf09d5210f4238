/*
 * Runs the key-config menu. OpenMenu shows it at the camera, and after that Update reads keys
 * every frame. The arrows move a cursor that wraps over eight rows; Return or Escape saves the
 * options and closes the menu. Any other allowed key is bound to the selected row, swapping with
 * the row that already held it. Bindings live in static Option fields, and a static flag reports a
 * change once to other code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/* ｷｰ設定ｺﾝﾄﾛｰﾗ */
public class KeySetProc : MonoBehaviour
{
    /* 定数 */
    private enum menus
    {
        /// <summary>
        /// Rows are ordered 0 to 7. The value indexes strCont and sets the cursor's y step, and the
        /// wrap in selectMenu relies on btnA and right being the two ends.
        /// </summary>
        btnA = 0,
        btnB,
        btnC,
        btnD,
        up,
        down,
        left,
        right,
    }
    /// <summary>
    /// Labels in menus order, padded with ideographic spaces; SetText appends each bound key's
    /// name.
    /// </summary>
    private static readonly string[] strCont = {
        ("ボタンA" + "\u3000\u3000\u3000"),
        ("ボタンB" + "\u3000\u3000\u3000"),
        ("ボタンC" + "\u3000\u3000\u3000"),
        ("ボタンD" + "\u3000\u3000\u3000"),
        ("うえ　　" + "\u3000\u3000\u3000"),
        ("した　　" + "\u3000\u3000\u3000"),
        ("ひだり　" + "\u3000\u3000\u3000"),
        ("みぎ　　" + "\u3000\u3000\u3000") };
    // ｹﾞｰﾑが自分で読むｷｰ
    private static readonly KeyCode[] keysDNUse = {
        KeyCode.None, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow,
        KeyCode.Return, KeyCode.Escape };

    /// <summary>
    /// Each row moves the cursor 33 down; the row index times this value gives the offset.
    /// </summary>
    const float MOVEDIST_SELECT = -33;  // 選択ｶｰｿﾙの幅
    const string TITLE_SET = (@"＜KeyConfig＞ ") + "\u3000\u3000\u3000" + (@"（キーをおして、せってい）");
    private static readonly Vector2 INITPOS_SELECTOR = new Vector2(-60, 138f);

    /* public変数 */
    public bool isTitle;
    public Text TextKey;
    public Image selector;

    /* private変数 */
    private static bool flagKeyConf;
    private SaveDataCtrl scGameSave;
    private SeCtrlForUIProc scSeCFUI;
    /// <summary>
    /// Backing field; always write through selectMenu so the value stays between btnA and right.
    /// </summary>
    private menus selectMenuEnt;
    private bool flagChange;

    /** ﾌﾟﾛﾊﾊﾞﾃｨ **/
    private menus selectMenu
    {
        get
        {
            return selectMenuEnt;
        }
        set
        {
            // Enum ++ and -- can leave the range. For example, Down on right (7) gives 8, which
            // wraps to btnA, and Up on btnA gives -1, which wraps to right.
            if (value > menus.right)
            {
                selectMenuEnt = menus.btnA;  // Up側限界を超えたら迂回
            }
            else if (value < menus.btnA)
            {
                selectMenuEnt = menus.right; // Down側限界を超えたら迂回
            }
            else
            {
                selectMenuEnt = value;
            }
        }
    }

    /** ｲﾍﾞﾝﾄﾒｿｯﾄﾞ **/
    void Start()
    {
        GameObject goCtrl;
        // The title scene finds the controller by the name TitleCtrl, and other scenes find it by
        // the GameController tag. Either way it must carry the SaveDataCtrl that Close uses.
        if (isTitle)
        {
            goCtrl = GameObject.Find("TitleCtrl");
        }
        else
        {
            goCtrl = GameObject.FindGameObjectWithTag(NameTag.GameController);
        }
        scGameSave = goCtrl.GetComponent<SaveDataCtrl>();
    }

    void Update()
    {
        CheckKey();
    }

    public void OpenMenu()
    {
        // Fetched lazily here, so OpenMenu must run before Update calls CheckKey, which plays
        // sounds through this controller.
        if (scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);
        // flagChange covers one opening only.
        flagChange = false;
        gameObject.SetActive(true);
        // Centres the menu on the camera's x and y while keeping its own z.
        var p = (Camera.main).transform.position;
        (gameObject.transform).position = new Vector3(p.x, p.y, (transform.position).z);
        SetCursor();
        (TextKey.gameObject).SetActive(true);
        SetText();
    }

    private void Close()
    {
        // Options are saved on every close. The change flag is raised only if a key was bound
        // while the menu was open.
        scGameSave.SaveOption();
        if (flagChange)
        {
            flagKeyConf = true;
        }
        (TextKey.gameObject).SetActive(false);
        gameObject.SetActive(false);
    }

    /** 外部公開 **/
    // ﾎﾞﾀﾝに設定できないｷｰか
    public static bool CheckDNUseKey(KeyCode key)
    {
        // True for the keys in keysDNUse, including None; those keys cannot be bound.
        return Array.IndexOf(keysDNUse, key) >= 0;
    }

    // ｷｰ設定が変わったか（一度だけtrue）
    public static bool CheckKeyConf()
    {
        // Read-and-clear: the first call after a close with changes returns true, and later calls
        // return false until the next such close.
        bool rt = flagKeyConf;
        flagKeyConf = false;
        return rt;
    }

    /** 処理系メソッド **/
    private void CheckKey()
    {
        // The checks run in this order and each one returns, so at most one action happens per
        // frame. Arrows, Return and Escape never reach the binding loop.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            selectMenu--;
            SetCursor();
            return;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            selectMenu++;
            SetCursor();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape))
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);
            Close();
            return;
        }
        if (Input.anyKeyDown)
        {
            // Scans every KeyCode value in enum order and takes the first one pressed this frame.
            // A disallowed key ends the scan without binding anything.
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key))
                {
                    if (!CheckDNUseKey(key))
                    {
                        scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
                        SetKey(selectMenu, key);
                        flagChange = true;
                        SetText();
                    }
                    return;
                }
            }
        }
    }

    // ｷｰ設定　他で使っているｷｰは入れ替え
    private void SetKey(menus menu, KeyCode key)
    {
        // keyOld is read before anything changes. Example: with btnA = Z and btnB = X, binding X
        // to btnA sets btnB to Z and then btnA to X, so the two rows trade keys.
        KeyCode keyOld = GetKey(menu);
        foreach (menus m in Enum.GetValues(typeof(menus)))
        {
            if (m != menu && GetKey(m) == key)
            {
                SetKeyLocal(m, keyOld);
            }
        }
        SetKeyLocal(menu, key);
    }

    private KeyCode GetKey(menus menu)
    {
        switch (menu)
        {
            case menus.btnA: return Option.KeyBtnA;
            case menus.btnB: return Option.KeyBtnB;
            case menus.btnC: return Option.KeyBtnC;
            case menus.btnD: return Option.KeyBtnD;
            case menus.up: return Option.Key2ndUp;
            case menus.down: return Option.Key2ndDown;
            case menus.left: return Option.Key2ndLeft;
            // default stands for right.
            default: return Option.Key2ndRight;
        }
    }

    private void SetKeyLocal(menus menu, KeyCode key)
    {
        switch (menu)
        {
            case menus.btnA: Option.KeyBtnA = key; break;
            case menus.btnB: Option.KeyBtnB = key; break;
            case menus.btnC: Option.KeyBtnC = key; break;
            case menus.btnD: Option.KeyBtnD = key; break;
            case menus.up: Option.Key2ndUp = key; break;
            case menus.down: Option.Key2ndDown = key; break;
            case menus.left: Option.Key2ndLeft = key; break;
            default: Option.Key2ndRight = key; break;
        }
    }

    // ｶｰｿﾙ設定
    private void SetCursor()
    {
        // Example: row down (5) gives 5 × -33 = -165, so the cursor's y is the transform's y + 138
        // - 165, which is the transform's y - 27.
        float posYOffset = (int)selectMenu * MOVEDIST_SELECT;
        (selector.GetComponent<RectTransform>()).anchoredPosition
            = new Vector2(transform.position.x + INITPOS_SELECTOR.x,
                          transform.position.y + INITPOS_SELECTOR.y + posYOffset);
    }

    // 表示ﾃｷｽﾄ
    private void SetText()
    {
        // Builds one title line and then eight rows. Each row is a label followed by the bound
        // key's name from Option.GetStrKeyNameMG, and every line ends with World.RETURN.
        string strT = TITLE_SET + World.RETURN;
        foreach (menus m in Enum.GetValues(typeof(menus)))
        {
            strT += strCont[(int)m] + Option.GetStrKeyNameMG(GetKey(m).ToString()) + World.RETURN;
        }
        TextKey.text = strT;
    }
}
