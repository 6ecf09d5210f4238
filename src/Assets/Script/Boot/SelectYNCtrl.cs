/*
 * Runs a yes/no prompt. On start it plays an open sound, resets to the neutral frame and centres
 * itself on the main camera in x and y. Each frame, left or right moves the highlight frame to Yes
 * or No with a select sound, and button A confirms with a close sound only once a side is chosen.
 * Callers poll FlagEnd and read flamePos for the answer.
 */
using UnityEngine;


public class SelectYNCtrl : MonoBehaviour
{
    // 外部公開用の定数定義
    public enum FramePoss { Init, Yes, No };
    /// <summary>
    /// Horizontal offset of the frame from the prompt's centre; Yes sits at minus this value and No
    /// at plus.
    /// </summary>
    private static readonly float POSX_FLAME_MOVE = 0.725f; //カーソル移動位置X軸

    // Flag
    public bool FlagEnd { get; private set; }

    // Prefab
    public GameObject selectYN_flame;

    // Inport
    SeCtrlForUIProc scSeCFUI;


    // 計算値
    public FramePoss flamePos { get; private set; }


    void Start()
    {
        // A reference that is already set is kept; otherwise it is taken from the same GameObject.
        if (scSeCFUI == null)
        {
            scSeCFUI = GetComponent<SeCtrlForUIProc>();
        }
        scSeCFUI.Play(SeCtrlForUIProc.SEs.Opne);
        FlagEnd = false;

        SetFramePos(FramePoss.Init);

        Vector3 camPos = Camera.main.transform.position;
        // Only x and y follow the camera; the prompt keeps its own z.
        this.transform.position = new Vector3(camPos.x, camPos.y, this.transform.position.z);
    }

    void Update()
    {
        // A is checked first, so a direction pressed on the same frame is ignored; A does nothing
        // while the frame is still at Init.
        if (InfoKey.OnBtnA)
        {
            if (flamePos != FramePoss.Init)
            {
                scSeCFUI.Play(SeCtrlForUIProc.SEs.Close);
                FlagEnd = true;
            }
        }
        else if (InfoKey.OnLeft)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            SetFramePos(FramePoss.Yes);
        }
        else if (InfoKey.OnRight)
        {
            scSeCFUI.Play(SeCtrlForUIProc.SEs.Select);
            SetFramePos(FramePoss.No);
        }
    }

    /// <summary>
    ///  フレーム位置を設定
    /// </summary>
    /// <param name="pos">Init  Yes  No</param>
    public void SetFramePos(FramePoss pos)
    {
        flamePos = pos;

        Vector3 rootPos = this.transform.position; //基準ポジション

        //はい・いいえ選択中アニメーション
        //初期位置
        if (flamePos == FramePoss.Init)
        {
            selectYN_flame.transform.position = rootPos;
            // The neutral frame is half width and centred between both options.
            selectYN_flame.transform.localScale = new Vector3(0.5f, 1, 1);
        }
        //[はい]選択
        else if (flamePos == FramePoss.Yes)
        {
            selectYN_flame.transform.position = new Vector3(rootPos.x - POSX_FLAME_MOVE,
                                            rootPos.y, rootPos.z);
            selectYN_flame.transform.localScale = new Vector3(1, 1, 1);
        }
        //[いいえ]選択
        else if (flamePos == FramePoss.No)
        {
            selectYN_flame.transform.position = new Vector3(rootPos.x + POSX_FLAME_MOVE,
                                            rootPos.y, rootPos.z);
            selectYN_flame.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
