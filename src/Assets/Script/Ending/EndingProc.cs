/*
 * Runs the ending screen. On Start it puts the game into the Event state, spawns the ending
 * portrait for the chosen troubleshooter, puts the camera back to its default mode and sets the
 * world pose. Update counts down a wait; when the first 0.7 s wait ends, it shows the left and
 * right ending messages and starts a 0.5 s wait. After that, button A clears the coins, saves and
 * returns to the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingProc : MonoBehaviour
{
	public GameObject End_sch01;
	public GameObject End_kha01;

	private static readonly float TIME_WAIT_BTN = 0.5f;

	private enum eState
    {
		first,
		msg,
		end,
    }

	private GameProc scGameProc;
	private SaveDataCtrl scGameSave;
	private eState state;
	/// <summary>
	/// The first wait is 0.2 s longer than the wait before input is accepted.
	/// </summary>
	private float timerWaitBtn = TIME_WAIT_BTN + 0.2f;	// ボタン入力を受け付けるまでの時間

	// Use this for initialization
	void Start ()
	{
		GameObject goGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController);
		scGameProc = goGameProc.GetComponent<GameProc>();
		scGameSave = goGameProc.GetComponent<SaveDataCtrl>();

		// ゲームの状態
		GameInfo.SetState(GameInfo.States.Event);

		// 立ち絵設定
		SetImg();

		// 視界設定
		scGameProc.SetCmrMode(CmrCtrl.CameraMode.Default);

		// 世界調整
		World.SetPose(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While any wait is running, button input is ignored.
		if (timerWaitBtn > 0.0f)
		{
			timerWaitBtn -= Time.deltaTime;
			if (timerWaitBtn <= 0.0f)
			{
				timerWaitBtn = 0.0f;

				if (state == eState.first)
                {
					state = eState.msg;
					timerWaitBtn = TIME_WAIT_BTN;

					// メッセージ表示
					scGameProc.SetMsgL(InfoMsg.GetEndingMsgLR(InfoMsg.eMsgPos.left));
					scGameProc.SetMsgR(InfoMsg.GetEndingMsgLR(InfoMsg.eMsgPos.Right));
				}
			}
		}
		else
        {
			CheckBtn();
		}
	}

	// ボタン入力
	private void CheckBtn()
    {
		// The button only does something in the msg state, which is set when the first wait
		// expires.
		if(InfoKey.OnBtnA == true)
        {
			if (state == eState.msg)
            {
				SysData.ClearCoins();
				scGameSave.SaveData();
				GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>().TitleBack();
			}
		}
	}

	/// <summary>
	/// A troubleshooter value other than these two spawns no portrait.
	/// </summary>
	private void SetImg()
    {
		Option.eTroubleshooter nowTrouble = SysData.GetTroubleshooter();
		if (nowTrouble == Option.eTroubleshooter.sachi)
        {
			Instantiate(End_sch01, Vector2.zero, Quaternion.identity, transform.parent);
		}
		else if (nowTrouble == Option.eTroubleshooter.kyoha)
        {
			Instantiate(End_kha01, Vector2.zero, Quaternion.identity, transform.parent);
		}
	}
}
