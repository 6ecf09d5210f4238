/*
 * Drives the title screen. On start it clears game statics, loads options and fades in, then bobs
 * a press-any-key message up and down until a key opens the menu. When the menu reports it has
 * closed, the message reappears and the bobbing starts over. StartGame, called from outside, sets
 * stage and area, saves, fades out and, after the fade, loads the game scene asynchronously while
 * showing progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleProc : MonoBehaviour
{
    // Const Oject Size
    private static readonly float TIME_MOVE_PAK = 2;
    /// <summary>
    /// Each half-cycle of the bobbing lasts TIME_MOVE_PAK seconds and covers LEN_MOVE_PAK units.
    /// </summary>
    private static readonly float LEN_MOVE_PAK = 0.25f;
    /// <summary>
    /// Absolute position ResetPAK restores; the bobbing itself is computed from posYInitPAK, read
    /// in Start.
    /// </summary>
    private static readonly Vector3 POS_INIT_PAK = new Vector3(0, -1.8f, 0);

    // Internal State
    enum StatePAKs { Up, Down, Off }

    // Flag
    public bool FlagGameLoad {get; private set;}

    // Prefab Controller
    public GameObject loadingCtrl;
    public GameObject PAKmsg;
    public GameObject menuCtrl;

    // Internal Controller
    LoadingProc scLoadingCtrl;
    SaveDataCtrl scSaveData;
    FadeCtrl scFadeCtrl;
    MenuProc scMenuProc;

    // Internal Value
    StatePAKs statePAK;
    /// <summary>
    /// statePAK starts as Up, the enum's first value, so the message rises in its first half-cycle.
    /// </summary>
    float timerMovePAK = TIME_MOVE_PAK;

    float posYInitPAK;


    void Start()
    {
        scFadeCtrl = GetComponent<FadeCtrl>();
        scSaveData = GetComponent<SaveDataCtrl>();

        scLoadingCtrl = loadingCtrl.GetComponent<LoadingProc>();
        posYInitPAK = PAKmsg.transform.position.y;

        scMenuProc = menuCtrl.GetComponent<MenuProc>();

        GameInfo.ClearStatics();
        scSaveData.Init();
        scSaveData.LoadOption();
        scFadeCtrl.FadeIn();

        FlagGameLoad = false;
    }


    void Update()
    {

        InfoKey.Update();

        // Once StartGame sets FlagGameLoad, key handling and the message animation stop for the
        // rest of the scene.
        if (!FlagGameLoad)
        {
            //PAKの移動処理
            if (Input.anyKeyDown && statePAK != StatePAKs.Off)
            {
                if (InfoKey.OnEsc)
                {
                    Application.Quit();
                }
                statePAK = StatePAKs.Off;
                scMenuProc.OpenMenu();
            }

            // The message comes back only when it is hidden and the menu says it has closed.
            if (statePAK == StatePAKs.Off && scMenuProc.FlagMenuClose)
            {
                ResetPAK();
            }

            WorkPAK();
        }
    }

    void WorkPAK()
    {
        if (statePAK == StatePAKs.Off) //非表示
        {
            if (PAKmsg.activeSelf)
            {
                PAKmsg.SetActive(false);
            }
        }
        else
        {
            // 減算
            timerMovePAK -= Time.deltaTime;
            if (timerMovePAK <= 0)
            {
                // Clamping to exactly 0 lets the equality check below detect the end of the
                // half-cycle.
                timerMovePAK = 0;
            }

            // タイマー位置で動かす
            float yval;
            // Example with posYInitPAK 0: Up goes from 0 at timer 2 through 0.125 at timer 1 to
            // 0.25 at timer 0; Down goes from 0.25 back to 0.
            if (statePAK == StatePAKs.Up)
            {
                yval = posYInitPAK + LEN_MOVE_PAK - (LEN_MOVE_PAK * (timerMovePAK / TIME_MOVE_PAK));
            }
            else
            {
                yval = posYInitPAK + LEN_MOVE_PAK * (timerMovePAK / TIME_MOVE_PAK);
            }
            PAKmsg.transform.position = new Vector3(PAKmsg.transform.position.x, yval, PAKmsg.transform.position.z);

            // 0秒になったらタイマーリセット後、State変更
            if (timerMovePAK == 0)
            {
                timerMovePAK = TIME_MOVE_PAK;
                // Each finished half-cycle flips the direction and restarts the timer.
                statePAK = (statePAK != StatePAKs.Up) ? StatePAKs.Up : StatePAKs.Down;
            }

        }
    }

    void ResetPAK()
    {
        if (statePAK == StatePAKs.Off)
        {
            PAKmsg.SetActive(true);
            PAKmsg.transform.position = POS_INIT_PAK;
            timerMovePAK = TIME_MOVE_PAK;
            statePAK = StatePAKs.Up;
        }
    }

    /// <summary>
    /// [外部呼出し用] ゲーム開始処理
    /// </summary>
    public void StartGame()
    {
        FlagGameLoad = true;

        // Game遷移用のステージ・エリア情報をセット
        GameInfo.SetStageNum(SysData.GetFrontStage());
        GameInfo.SetAreaNum(SysData.GetFrontArea());

        // ゲームデータ保存
        scSaveData.SaveData();

        scFadeCtrl.FadeOut();
        // Waits out the fade before loading, so the scene switch starts after the screen has
        // faded.
        StartCoroutine(LoadGame(FadeCtrl.TIME_FADE));
    }

    /// <summary>
    /// ゲームシーンへの読み込み処理
    /// </summary>
    IEnumerator LoadGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        loadingCtrl.SetActive(true);
        scLoadingCtrl = loadingCtrl.GetComponent<LoadingProc>();
        scLoadingCtrl.SetLoadValue(0);

        AsyncOperation async = SceneManager.LoadSceneAsync("GameScene");
        // Progress text is refreshed every 0.1 seconds until the load reports done.
        while (!async.isDone)
        {
            scLoadingCtrl.SetLoadValue(async.progress);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
