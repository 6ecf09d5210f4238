/*
 * Plays scripted events. Each EventInfo is an ordered list of Operation records, and Init chooses
 * the set of lists for the current troubleshooter. StartEvent shows the message window and fog and
 * calls ExeEvent, which runs back-to-back Action, Create and Delete records in one pass and stops
 * at the next Control. Update then moves on after a timer and, for KeyInput, a key press. Here
 * only Action records are drawn (portrait, text and a preview of the next speaker), and only
 * KeyInput and ChangeBGM controls have an effect. When the index passes the end of the list,
 * CheckEnd removes the UI and clears the event flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventProc : MonoBehaviour
{
    /// <summary>
    /// Builds an event by appending operations in the order they will run.
    /// </summary>
    public class EventInfo
    {
		public List<Operation> ListOperation
		{
			get;
			private set;
		}

		public EventInfo()
        {
			ListOperation = new List<Operation>();
        }

		public void Clear()
        {
			ListOperation.Clear();
        }

		// メッセージ追加
		public void AddAction(string _TalkChar, int _DiffChar, string msg)
        {
			ListOperation.Add(new Operation(_TalkChar, _DiffChar, msg));
        }

		// ナレーションメッセージ追加
		public void AddAction(string msg)
		{
			// Narration is an Action with speaker NameEObj.Narration and face 0. WorkAction
			// matches no portrait branch for it, so only the text is shown.
			AddAction(NameEObj.Narration, 0, msg);
		}

		// 特殊処理追加
		public void AddControl(Controls _Ctrl)
        {
			ListOperation.Add(new Operation(_Ctrl));
		}

		public void AddControl(Controls _Ctrl, float _Timer)
		{
			ListOperation.Add(new Operation(_Ctrl, _Timer));
		}

		public void AddControl(Controls _Ctrl, BGMPlayerCtrl.Bgms _EnBgm)
		{
			ListOperation.Add(new Operation(_Ctrl, _EnBgm));
		}

		// オブジェクト生成追加
		public void AddCreateObj(GameObject _Go, float _PosX, float _PosY)
        {
			ListOperation.Add(new Operation(_Go, _PosX, _PosY));
		}
		public void AddCreateObj(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
		{
			ListOperation.Add(new Operation(_Go, _PosX, _PosY, _Asymmetry, _FlagLeft));
		}
		public void AddCreateObj(GameObject _Go, float _PosX, bool _Asymmetry, bool _FlagLeft)
		{
			// The y position is taken from the prefab's own transform.
			ListOperation.Add(new Operation(_Go, _PosX, _Go.transform.position.y, _Asymmetry, _FlagLeft));
		}
		public void AddCreateSE(EvSECtrl.NameSE _NameSE)
        {
			ListOperation.Add(new Operation(_NameSE));
		}

		// オブジェクト削除追加
		public void AddDelete(Deletes _dele, string _ObjName)
        {
			ListOperation.Add(new Operation(_dele, _ObjName));
		}
	}

	// イベントの1操作
	public class Operation
	{
		public Attribute Attr
		{
			get;
			private set;
		}

		public string TalkChar
		{
			get;
			private set;
		}

		public int DiffChar
		{
			get;
			private set;
		}

		public string Msg
		{
			get;
			private set;
		}

		public Controls Ctrl
		{
			get;
			private set;
		}

		public float Timer
		{
			get;
			private set;
		}

		public GameInfo.SNum Stage
		{
			get;
			private set;
		}

		public BGMPlayerCtrl.Bgms EnBgm
		{
			get;
			private set;
		}

		public Creates Crea
		{
			get;
			private set;
		}

		public AreaInfo.ObjInfo Info
		{
			get;
			private set;
		}

		public EvSECtrl.NameSE NameSE
		{
			get;
			private set;
		}

		public string ObjName
		{
			get;
			private set;
		}

		public Deletes Dele
		{
			get;
			private set;
		}

		// メッセージ
		public Operation(string _TalkChar, int _DiffChar, string msg)
		{
			Attr = Attribute.Action;
			TalkChar = _TalkChar;
			DiffChar = _DiffChar;
			Msg = msg;
		}

		// 特殊処理
		public Operation(Controls _Ctrl)
		{
			Attr = Attribute.Control;
			Ctrl = _Ctrl;
		}

		public Operation(Controls _Ctrl, float _Timer)
		{
			Attr = Attribute.Control;
			Ctrl = _Ctrl;
			Timer = _Timer;
		}

		/// <summary>
		/// Timer stays 0 here; only EnBgm is filled in.
		/// </summary>
		public Operation(Controls _Ctrl, BGMPlayerCtrl.Bgms _EnBgm)
		{
			Ctrl = _Ctrl;
			Attr = Attribute.Control;
			EnBgm = _EnBgm;
		}

		// オブジェクト生成
		public Operation(GameObject _Go, float _PosX, float _PosY)
		{
			Attr = Attribute.Create;
			Crea = Creates.Obj;
			Info = new AreaInfo.ObjInfo(_Go, _PosX, _PosY, false, false);
		}

		public Operation(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
		{
			Attr = Attribute.Create;
			Crea = Creates.Obj;
			Info = new AreaInfo.ObjInfo(_Go, _PosX, _PosY, _Asymmetry, _FlagLeft);
		}

		// SE生成
		public Operation(EvSECtrl.NameSE _NameSE)
		{
			Attr = Attribute.Create;
			Crea = Creates.SE;
			NameSE = _NameSE;
		}

		// オブジェクト削除
		public Operation(Deletes _Delete, string _ObjName)
		{
			Attr = Attribute.Delete;
			Dele = _Delete;
			ObjName = _ObjName;
		}
	}

	public enum Attribute
    {
		Action,				// アクション
		Control,			// コントロール
		Create,				// オブジェクト生成
		Delete,				// オブジェクト削除
    }

	public enum Controls
    {
		TimeWait,			// タイマーでウェイト
		KeyInput,			// 入力でウェイト
		AddObj,				// オブジェクト追加
		ChangeBGM,			// BGM変更
		GetEq,				// 装備入手
		FadeOut,			// 表示範囲縮小
		FadeIn,				// 表示範囲拡大
		MoveArea,			// エリア移動
		SaveData,			// セーブ
	}

	public enum Creates
    {
		Obj,				// オブジェクト追加
		SE,					// SE追加
    }

	public enum Deletes
	{
		Select,				// 選択オブジェクト削除
	}

	private enum State
    {
		GoNext,				// 次へ進む
		WaitKey,			// 入力待ち
		WaitWork,			// 特別処理のための待ち
	}

	public GameObject dirCanvas;
	public Image imgMB;
	public Image imgMBLine;
	public Text TextMB;
	public Image imgNext;

	public GameObject goFog;

	public GameObject goEvSch;
	public GameObject goEvKha;
	public GameObject goEvNon;

	// -------------------------
	// 変数

	List<EventInfo> ListEventInfo;
	State state;
	private GameObject myFog;

	private GameObject goTChar;
	private Image imgTChar;

	private GameObject goTCharNext;
	private Image imgTCharNext;

	private float timerWork;
	/// <summary>
	/// OPE_NOTHING means no event is running, so Update does nothing.
	/// </summary>
	private const int OPE_NOTHING = -99;
	private int indexOpe = OPE_NOTHING;
	private const int OPE_END = 255;
	private int indexEvt;

	// -------------------------

	#region イベント開始・終了
	public void Init()
    {
		ClearUI();

		if (SysData.ThisData.Troubleshooter == (int)Option.eTroubleshooter.sachi)
			ListEventInfo = EventListSch.GetEventData();
		else if (SysData.ThisData.Troubleshooter == (int)Option.eTroubleshooter.kyoha)
			ListEventInfo = EventListKha.GetEventData();
	}

	// Update is called once per frame
	void Update ()
	{
		// timerWork holds input and advancing back until an action's wait is over.
		if (indexOpe != OPE_NOTHING)
        {
			if (timerWork <= 0.0f)
            {
				if (state == State.GoNext)
                {
					// 次へ進む
					indexOpe++;
					ExeEvent();
				}
                else if (state == State.WaitKey)
                {
					// While WaitKey is set, the held-down flag or any of the listed keys lets the
					// next frame move past the KeyInput control.
					if (InfoKey.PressDown == true)
					{
						state = State.GoNext;
					}
					else if (InfoKey.OnUp == true ||
						InfoKey.OnEsc == true ||
						InfoKey.OnReturn == true ||
						InfoKey.OnBtnA == true ||
						InfoKey.OnBtnB == true ||
						InfoKey.OnBtnC == true ||
						InfoKey.OnBtnD == true)
					{
						state = State.GoNext;
					}
				}
			}
            else
             {
				// Uses unscaled time so the wait still runs out when Time.timeScale is reduced.
				timerWork -= Time.unscaledDeltaTime;
			}
        }
	}

	public void StartEvent(int index)
    {
		// An index at or beyond the number of events is ignored.
		if (index < ListEventInfo.Count)
        {
			GameInfo.SetStateEvent(true);

			indexEvt = index;
			indexOpe = 0;
			StandByUI();
			ExeEvent();
		}
	}

    private void ExeEvent()
    {
		// Checking here first also ends events whose operation list is empty.
		if (CheckEnd() == true) return;

		Operation ope = GetExeOperation();

		bool flagLoopEnd = false;
        while (flagLoopEnd == false)
        {
			// Several Actions in a row all run in the same call, so only the last one stays on
			// screen before the next Control.
			if (ope.Attr == Attribute.Action ||
				ope.Attr == Attribute.Create ||
				ope.Attr == Attribute.Delete)
            {
				// 進行
				if (ope.Attr == Attribute.Action)
				{
					WorkAction(ope);
				}

				indexOpe = indexOpe + 1;
				if (CheckEnd() == true) return;

				ope = GetExeOperation();
			}
			else
			{
				flagLoopEnd = true;
			}
		}

		// The loop only leaves at a record that is not Action, Create or Delete, which among the
		// four Attribute values is Control.
		if (ope.Attr == Attribute.Control)
		{
			WorkControl(ope);
		}
	}

	// 現在実行中の情報を取得
	private Operation GetExeOperation()
    {
		return ListEventInfo[indexEvt].ListOperation[indexOpe];
    }

	// アクション
	private void WorkAction(Operation ope)
    {
		// キャラを消す
		ClearImgChar();
		if (ope.TalkChar == NameEObj.Sch)
        {
			// The controller object goes under this transform and its image under dirCanvas; both
			// are kept so ClearImgChar can destroy both.
			goTChar = Instantiate(goEvSch, goEvSch.transform.position, Quaternion.identity, transform);
			EvSchCtrl subChar = goTChar.GetComponent<EvSchCtrl>();
			imgTChar = subChar.SetImg((EvSchCtrl.EnDiff)ope.DiffChar, false, dirCanvas);
        }
		else if (ope.TalkChar == NameEObj.Kha)
        {
			goTChar = Instantiate(goEvKha, goEvKha.transform.position, Quaternion.identity, transform);
			EvKhaCtrl subChar = goTChar.GetComponent<EvKhaCtrl>();
			imgTChar = subChar.SetImg((EvKhaCtrl.EnDiff)ope.DiffChar, false, dirCanvas);
		}
		else if (ope.TalkChar == NameEObj.Non)
		{
			goTChar = Instantiate(goEvNon, goEvNon.transform.position, Quaternion.identity, transform);
			EvNonCtrl subChar = goTChar.GetComponent<EvNonCtrl>();
			imgTChar = subChar.SetImg((EvNonCtrl.EnDiff)ope.DiffChar, false, dirCanvas);
		}

		// トリガー
		imgMBLine.GetComponent<Animator>().SetTrigger(AnmTrg.EvtTrigger);

		// メッセージウィンドウ
		TextMB.text = ope.Msg;

		// ウェイト
		timerWork = UICharCtrl.TIME_DOWN_CHAR;

		SetNext();
	}

	// 次の三角と一緒に表示するキャラ
	private void SetNext()
    {
		// キャラを消す
		ClearImgCharNext();

		bool FlagOn = false;

		// Searches forward for the next Action with a known speaker or narration; Actions with any
		// other speaker are passed over. For example, with [Action Sch, KeyInput, Action Kha] at
		// index 0, the Kha face is previewed.
		for (int i = indexOpe + 1; i < ListEventInfo[indexEvt].ListOperation.Count; i++)
        {
			if (ListEventInfo[indexEvt].ListOperation[i].Attr == Attribute.Action)
            {
				Operation nOpe = ListEventInfo[indexEvt].ListOperation[i];

				if (nOpe.TalkChar == NameEObj.Sch)
				{
					goTCharNext = Instantiate(goEvSch, goEvSch.transform.position, Quaternion.identity, transform);
					EvSchCtrl subChar = goTCharNext.GetComponent<EvSchCtrl>();
					imgTCharNext = subChar.SetImg((EvSchCtrl.EnDiff)nOpe.DiffChar, true, dirCanvas);
					// Moved to the front of the sibling list, so the preview is drawn behind the
					// other canvas children.
					imgTCharNext.transform.SetAsFirstSibling();
					FlagOn = true;
				}
				else if (nOpe.TalkChar == NameEObj.Kha)
				{
					goTCharNext = Instantiate(goEvKha, goEvKha.transform.position, Quaternion.identity, transform);
					EvKhaCtrl subChar = goTCharNext.GetComponent<EvKhaCtrl>();
					imgTCharNext = subChar.SetImg((EvKhaCtrl.EnDiff)nOpe.DiffChar, true, dirCanvas);
					imgTCharNext.transform.SetAsFirstSibling();
					FlagOn = true;
				}
                else if (nOpe.TalkChar == NameEObj.Non)
                {
					goTCharNext = Instantiate(goEvNon, goEvNon.transform.position, Quaternion.identity, transform);
					EvNonCtrl subChar = goTCharNext.GetComponent<EvNonCtrl>();
					imgTCharNext = subChar.SetImg((EvNonCtrl.EnDiff)nOpe.DiffChar, true, dirCanvas);
					imgTCharNext.transform.SetAsFirstSibling();
					FlagOn = true;
				}
				else if (nOpe.TalkChar == NameEObj.Narration)
				{
					FlagOn = true;
				}
			}

			if (FlagOn == true)
            {
				break;
			}
		}

		// The next arrow shows only when another speaking or narrated Action follows.
		imgNext.enabled = FlagOn;
	}

	// コントロール
	private void WorkControl(Operation ope)
    {
		if (ope.Ctrl == Controls.KeyInput)
        {
			// 入力待ち
			state = State.WaitKey;
		}
		else if (ope.Ctrl == Controls.ChangeBGM)
        {
			// GameProc is looked up by tag on each ChangeBGM.
			GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>().StartBGM(ope.EnBgm);
		}
		
	}

	// イベント終了チェック
	private bool CheckEnd()
    {
		bool FlagRet = false;
		// Resets state to GoNext so that a later StartEvent does not begin waiting for a key.
		if (indexOpe >= ListEventInfo[indexEvt].ListOperation.Count)
		{
			FlagRet = true;
			indexOpe = OPE_NOTHING;
			state = State.GoNext;

			// キャラを消す
			ClearImgChar();
			ClearImgCharNext();

			ClearUI();

			// ステータス
			GameInfo.SetStateEvent(false);
		}
		return FlagRet;
    }
	#endregion

	#region UI関連
	private void StandByUI()
    {
		// A new fog is created for each event and destroyed again by ClearUI.
		myFog = Instantiate(goFog, Vector2.zero, Quaternion.identity, transform);
		imgMB.enabled = true;
		imgMBLine.enabled = true;

		TextMB.text = "";
	}

	private void ClearUI()
    {
		imgMB.enabled = false;
		imgMBLine.enabled = false;
		TextMB.text = "";
		imgNext.enabled = false;

		if (myFog != null)
        {
			// Destroys the fog immediately rather than at the end of the frame, so it is gone
			// before any later code in this frame runs.
			DestroyImmediate(myFog);
		}
	}

	#endregion

	#region キャラクター関連
	// 話しかけているキャラを消す
	private void ClearImgChar()
    {
		// The controller object and the face image sit under different parents, so each is
		// destroyed separately.
		if (goTChar != null)
        {
			DestroyImmediate(goTChar);
		}

		if (imgTChar != null)
        {
			DestroyImmediate(imgTChar.gameObject);
		}
	}

	// 次の三角と一緒に表示するキャラを消す
	private void ClearImgCharNext()
	{
		if (goTCharNext != null)
		{
			DestroyImmediate(goTCharNext);
		}

		if (imgTCharNext != null)
		{
			DestroyImmediate(imgTCharNext.gameObject);
		}
	}
    #endregion
}
