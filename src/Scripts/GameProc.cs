/*
 * Acts as the game scene's hub. Start caches the sibling managers and the menu's MenuProc,
 * initialises World, StageProc and EventProc, then enters the stage and area already held in
 * GameInfo. Update refreshes keys and game info and opens the menu during play, and the other
 * methods pass calls on to the cached managers, so other scripts only need GameProc.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameProc : MonoBehaviour
{
    public GameObject menuCtrl;
    public GameObject goRimTop;

    private StageProc scStageProc;
    private EventProc scEventProc;
    private SeCtrlForGP scSeCtrlForGP;
    private UIMsgCtrl scUIMsgCtrl;
    private BGMPlayerCtrl scBGMPlayerCtrl;
    private SaveDataCtrl scSaveDataCtrl;
    private MenuProc scMenuProc;

    private void Start()
    {
        scStageProc = GetComponent<StageProc>();
        scEventProc = GetComponent<EventProc>();
        scSeCtrlForGP = GetComponent<SeCtrlForGP>();
        scUIMsgCtrl = GetComponent<UIMsgCtrl>();
        scBGMPlayerCtrl = GetComponent<BGMPlayerCtrl>();
        scSaveDataCtrl = GetComponent<SaveDataCtrl>();
        // menuCtrl has to be assigned before Start runs, or this line throws.
        scMenuProc = menuCtrl.GetComponent<MenuProc>();

        World.Init();
        scStageProc.Init();
        scEventProc.Init();
        //タイトルで決めたステージ・エリアから始める
        ChangeArea((int)GameInfo.StageNum, GameInfo.AreaNum);
    }

    private void Update()
    {
        // Keys are refreshed before OnEsc and OnBtnD are read below.
        InfoKey.Update();
        GameInfo.Update();

        //ゲーム中ならメニューを開く
        if (GameInfo.State == GameInfo.States.Game && (InfoKey.OnEsc || InfoKey.OnBtnD))
        {
            scMenuProc.OpenMenu();
        }
    }

    public void PlaySE(SeCtrlForGP.SEs se)
    {
        scSeCtrlForGP.Play(se);
    }

    public void SetCmrMode(CmrCtrl.CameraMode mode)
    {
        // Looks up the camera on every call, so it needs a camera tagged MainCamera that carries
        // CmrCtrl.
        Camera.main.GetComponent<CmrCtrl>().SetCmrMode(mode);
    }

    public void SetMsgL(List<string> str)
    {
        scUIMsgCtrl.SetMsgL(str);
    }

    public void SetMsgR(List<string> str)
    {
        scUIMsgCtrl.SetMsgR(str);
    }

    public void ClrAllMsg()
    {
        scUIMsgCtrl.ClrAllMsg();
    }

    /// <summary>エリアの切り替え</summary>
    public void ChangeArea(int indexS, int indexA)
    {
        scStageProc.SetStage(indexS, indexA);
        // The BGM uses GameInfo's stage and area as left by SetStage, not indexS and indexA.
        scBGMPlayerCtrl.StartBGMNormal(GameInfo.StageNum, GameInfo.AreaNum);
    }

    public void SaveData()
    {
        scSaveDataCtrl.SaveData();
    }

    public void StartEvent(int index)
    {
        scEventProc.StartEvent(index);
    }

    public void StartBGM(BGMPlayerCtrl.Bgms title)
    {
        scBGMPlayerCtrl.StartBGM(title);
    }

    public void StartBGMNormal(GameInfo.SNum stageNum)
    {
        // Always plays the music for area 0 of the given stage.
        scBGMPlayerCtrl.StartBGMNormal(stageNum, 0);
    }

    public void SetBGMVolume()
    {
        scBGMPlayerCtrl.SetVolume();
    }

    public void WorkBacks()
    {
        scStageProc.WorkBacks();
    }

    public void SetGoGoal(GameObject go)
    {
        scStageProc.SetGoGoal(go);
    }

    /// <summary>上のリム（足場の出口）の表示切替</summary>
    public void SetActiveRimTop(bool active)
    {
        goRimTop.SetActive(active);
    }

    /// <summary>タイトルに戻る</summary>
    public void TitleBack()
    {
        World.SetPose(false);
        // The scene changes on a later frame, not when this returns.
        SceneManager.LoadSceneAsync("TitleScene");
    }
}
