/*
 * Lets the player sit on this object to pick a stage. Touching its trigger shows a message, and
 * pressing up seats the player; after a short timer the HukiCtrl panel opens. In the panel, left
 * and right change the selection, A moves to area 0 of the chosen stage and B stands the player
 * back up. Update only works in the Game and MoveSelect states, and while timerWait runs it
 * neither reads keys nor updates messages.
 */
using UnityEngine;

public class SfrCtrl : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		myAmt = GetComponent<Animator>();
		scGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();
		scHuki = goHuki.GetComponent<HukiCtrl>();
		scHuki.Init();
		if( GameInfo.StageNumSfaSele == GameInfo.SNum.Home ) {
			GameInfo.SetStageNumSfaSele();
		}
	}

	// Update is called once per frame
	void Update()
	{
		if( (GameInfo.State == GameInfo.States.Game ||
			GameInfo.State == GameInfo.States.MoveSelect) ) {
			// One timer serves both transitions: after sitting, its expiry opens the panel; after
			// standing, it calls SetStateMoveSelect(false) and raises flagSet so the normal
			// message is shown again.
			if( timerWait > 0.0f ) {
				timerWait -= Time.deltaTime;
				if( timerWait <= 0.0f ) {
					if( flagWaitStand ) {
						flagWaitStand = false;
						GameInfo.SetStateMoveSelect(false);
						flagSet = true;
					} else {
						scHuki.Open();
					}
				}
			} else {
				CheckKey();
				WorkObjMsg();
			}
		}
    }
	private void CheckKey() {
		if( GameInfo.State == GameInfo.States.Game ) {
			if( flagSitOK && InfoKey.OnUp ) {
				myAmt.SetTrigger(AnmTrg.EvtTrigger);
				goChar.GetComponent<Animator>().SetTrigger(AnmTrg.SitTrigger);
				goChar.GetComponent<ObjWJmp>().SetSdw(false);
				Vector3 wkPos = goChar.transform.position;
				// Only x is snapped to this object, so the player keeps its height.
				goChar.transform.position = new Vector3(transform.position.x, wkPos.y, wkPos.z);
				goChar.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				GameInfo.SetStateMoveSelect(true);
				flagSet = true;
				// Keys are ignored for the next 0.368 seconds, and the panel opens when the timer
				// runs out.
				timerWait = TIME_WAIT_SIT;
			}
		} else if( scHuki.FlagSetOK ) {
			if( InfoKey.OnLeft ) {
				GameInfo.SetStageNumSfaSeleMns();
				scHuki.SetNum();
			}
			if( InfoKey.OnRight ) {
				GameInfo.SetStageNumSfaSelePls();
				scHuki.SetNum();
			}
			if( InfoKey.OnBtnA ) {
				scGameProc.SetMsgL(null);
				scGameProc.SetMsgR(null);
				GameInfo.SetStageNum(GameInfo.StageNumSfaSele);
				GameInfo.SetAreaNum(0);
				scGameProc.ChangeArea((int)GameInfo.StageNum,GameInfo.AreaNum);
			} else if( InfoKey.OnBtnB ) {
				scHuki.Close();
				myAmt.SetTrigger(AnmTrg.EvtTrigger);
				goChar.GetComponent<Animator>().SetTrigger(AnmTrg.JmpEDTrigger);
				goChar.GetComponent<ObjWJmp>().SetSdw(true);
				flagWaitStand = true;
				timerWait = TIME_WAIT_STAND;
			}
		}
	}
	private void WorkObjMsg() {
		if( flagSet ) {
			flagSet = false;
			if( GameInfo.State == GameInfo.States.MoveSelect ) {
				scGameProc.SetMsgL(InfoMsg.MsgSfrSitL);
				scGameProc.SetMsgR(InfoMsg.MsgSfrSitR);
			} else {
				scGameProc.SetMsgL(InfoMsg.MsgSfrL);
				scGameProc.SetMsgR(InfoMsg.MsgSfrR);
			}
		} else if( flagClr ) {
			flagClr = false;
			scGameProc.SetMsgL(null);
			scGameProc.SetMsgR(null);
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if( other.tag == NameTag.Player ) {
			flagSet = true;
			flagSitOK = true;
			// Only the first Player-tagged object to enter is kept as goChar.
			if( goChar == null ) {
				goChar = other.gameObject;
			}
		}
	}
	private void OnTriggerExit2D(Collider2D other) {
		if( other.tag == NameTag.Player ) {
			flagClr = true;
			flagSitOK = false;
		}
	}

	////////////////////
	/// 変数宣言
	/// 
	public GameObject goHuki;

	private GameProc scGameProc;
	private HukiCtrl scHuki;
	private GameObject goChar;
	private Animator myAmt;
	private static readonly float TIME_WAIT_SIT = 0.368f;
	private static readonly float TIME_WAIT_STAND = 0.218f;
	private bool flagSet = false;
	private bool flagClr = false;
	private bool flagSitOK = false;
	private bool flagWaitStand = false;
	private float timerWait = 0.0f;
}
