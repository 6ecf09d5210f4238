/*
 * Runs two separate message panels, left and right, each a Text over an Image whose RectTransform
 * height is animated open or shut. SetMsgL and SetMsgR start an animation by storing the target
 * height, the start height, the state and a 0.1-second timer. Each frame, Update first applies the
 * animation for each side, then counts the timers down. When an opening animation ends, the stored
 * lines are joined into the Text, so no text shows while a panel is resizing. ClrAllMsg collapses
 * both panels at once, with no animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMsgCtrl : MonoBehaviour
{
	public Text		goTextMsgL;
	public Image	goImageMsgL;
	public Text		goTextMsgR;
	public Image	goImageMsgR;

	/// <summary>
	/// Copy of the lines from the last SetMsgL call. They are only shown once the open animation
	/// has finished.
	/// </summary>
	private List<string> listStrL = new List<string>();
	private List<string> listStrR = new List<string>();

	private bool flagOpenL = false;
	/// <summary>
	/// Only AnmOpen and AnmClose are animated. Display and Hide are idle states that WorkMsgAnmL
	/// leaves alone.
	/// </summary>
	private eAnmState anmStateL = eAnmState.Hide;
	/// <summary>
	/// Counts down from TIME_ANM_OPCL to zero, and WorkTimer clamps it at zero.
	/// </summary>
	private float timerMsgL = 0.0f;
	private float heightMsgL = 0.0f;
	private float heightMsgLStartVal = 0.0f;

	private bool flagOpenR = false;
	private eAnmState anmStateR = eAnmState.Hide;
	private float timerMsgR = 0.0f;
	private float heightMsgR = 0.0f;
	private float heightMsgRStartVal = 0.0f;

	//==============================================================

	private static readonly float HEIGHT_MSG_LR_LINE1 = 25.0f;
	private static readonly float HEIGHT_MSG_LR_PLUS = 20.0f;
	private static readonly float TIME_ANM_OPCL = 0.1f;
	/// <summary>
	/// Reciprocal of the animation time, so timer * 10 gives the remaining fraction, from 1 down to
	/// 0.
	/// </summary>
	public static readonly float TIME_ANM_OPCL_C = 1.0f / TIME_ANM_OPCL;

	//==============================================================

	private enum eAnmState
	{
		Hide,
		Display,
		AnmOpen,
		AnmClose,
	}

	//==============================================================
	/// <summary>
	/// 毎フレーム処理
	/// </summary>
	//==============================================================

	private void Update()
	{
		//----------------
		WorkMsgAnmL();
		WorkMsgAnmR();
		// Runs after the animations, so the frame that sets a timer draws the start height, and
		// the finish branch runs on the next frame after the timer hits zero.
		WorkTimer();
	}

	/// <summary>
	/// Clamping at zero matters because the animation methods test timer &gt; 0 to choose between
	/// resizing and finishing.
	/// </summary>
	private void WorkTimer()
	{
		if( timerMsgL > 0.0f ){
			timerMsgL -= Time.deltaTime;
			if( timerMsgL < 0.0f ){
				timerMsgL = 0.0f;
			}
		}

		if( timerMsgR > 0.0f ){
			timerMsgR -= Time.deltaTime;
			if( timerMsgR < 0.0f ){
				timerMsgR = 0.0f;
			}
		}
	}

	private void WorkMsgAnmL()
	{
		// flagOpenL decides whether a finished animation ends in Display, showing the text, or in
		// Hide.
		if( flagOpenL == true ){
			if( (anmStateL == eAnmState.AnmClose)
			||  (anmStateL == eAnmState.AnmOpen) ){
				if( timerMsgL > 0.0f ){
					// Moves from the start height to the target as the timer runs out. For
					// example, opening three lines gives a target of 95, and at timer 0.05 the
					// height is 95 + (0 - 95) * 0.5 = 47.5.
					float height = heightMsgL + (heightMsgLStartVal - heightMsgL) * (timerMsgL * TIME_ANM_OPCL_C) * 1.0f;
					var rectTransform = goImageMsgL.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
				}else{
					var rectTransform = goImageMsgL.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightMsgL);
					timerMsgL = 0.0f;
					anmStateL = eAnmState.Display;
					//----
					string str = "";
					if( listStrL.Count > 0 ){
						// Each line passes through InfoMsg.CheckChangeMsg, and World.RETURN goes
						// only between lines. An empty list leaves the text empty.
						str = InfoMsg.CheckChangeMsg(listStrL[0]);
						for( int i=1; i<listStrL.Count; i++ ){
							str += World.RETURN + InfoMsg.CheckChangeMsg(listStrL[i]);
						}
					}
					goTextMsgL.text = str;
				}
			}
		}else{
			if( (anmStateL == eAnmState.AnmClose)
			||  (anmStateL == eAnmState.AnmOpen) ){
				if( timerMsgL > 0.0f ){
					float height = heightMsgL + (heightMsgLStartVal - heightMsgL) * (timerMsgL * TIME_ANM_OPCL_C) * 1.0f;
					var rectTransform = goImageMsgL.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
				}else{
					var rectTransform = goImageMsgL.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightMsgL);
					timerMsgL = 0.0f;
					anmStateL = eAnmState.Hide;
				}
			}
		}
	}

	/// <summary>
	/// Same logic as WorkMsgAnmL, using the right-hand fields.
	/// </summary>
	private void WorkMsgAnmR()
	{
		if( flagOpenR == true ){
			if( (anmStateR == eAnmState.AnmClose)
			||  (anmStateR == eAnmState.AnmOpen) ){
				if( timerMsgR > 0.0f ){
					float height = heightMsgR + (heightMsgRStartVal - heightMsgR) * (timerMsgR * TIME_ANM_OPCL_C) * 1.0f;
					var rectTransform = goImageMsgR.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
				}else{
					var rectTransform = goImageMsgR.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightMsgR);
					timerMsgR = 0.0f;
					anmStateR = eAnmState.Display;
					//----
					string str = "";
					if( listStrR.Count > 0 ){
						str = InfoMsg.CheckChangeMsg(listStrR[0]);
						for( int i=1; i<listStrR.Count; i++ ){
							str += World.RETURN + InfoMsg.CheckChangeMsg(listStrR[i]);
						}
					}
					goTextMsgR.text = str;
				}
			}
		}else{
			if( (anmStateR == eAnmState.AnmClose)
			||  (anmStateR == eAnmState.AnmOpen) ){
				if( timerMsgR > 0.0f ){
					float height = heightMsgR + (heightMsgRStartVal - heightMsgR) * (timerMsgR * TIME_ANM_OPCL_C) * 1.0f;
					var rectTransform = goImageMsgR.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
				}else{
					var rectTransform = goImageMsgR.GetComponent<RectTransform>();
					rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightMsgR);
					timerMsgR = 0.0f;
					anmStateR = eAnmState.Hide;
				}
			}
		}
	}

	/// <summary>
	/// Passing null starts the close animation.
	/// </summary>
	public void SetMsgL()					{ SetMsgL( null); }
	public void SetMsgL( List<string> str )
	{
		// Cleared for both opening and closing, so the old text never shows while the panel
		// resizes.
		goTextMsgL.text = "";
		if( str != null ){
			flagOpenL = true;
			listStrL = new List<string>( str);
			// For example, two lines give 2 * 25 + 20 = 70. An empty list still opens to 20, with
			// no text.
			heightMsgL = (listStrL.Count * HEIGHT_MSG_LR_LINE1) + HEIGHT_MSG_LR_PLUS;
			heightMsgLStartVal = 0.0f;
			anmStateL = eAnmState.AnmOpen;
			timerMsgL = TIME_ANM_OPCL;
			var rectTransform = goImageMsgL.GetComponent<RectTransform>();
			// Snapping to zero matches the start height of 0, so every open grows from nothing
			// whatever the previous height was.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 0.0f);
		}else{
			flagOpenL = false;
			listStrL.Clear();
			heightMsgL = 0.0f;
			var rectTransform = goImageMsgL.GetComponent<RectTransform>();
			// Closing starts from the current height, so a close during an open shrinks from the
			// partly open size.
			heightMsgLStartVal = rectTransform.sizeDelta.y;
			anmStateL = eAnmState.AnmClose;
			timerMsgL = TIME_ANM_OPCL;
		}
	}

	public void SetMsgR()					{ SetMsgR( null); }
	/// <summary>
	/// Same as SetMsgL, for the right panel.
	/// </summary>
	public void SetMsgR( List<string> str )
	{
		goTextMsgR.text = "";
		if( str != null ){
			flagOpenR = true;
			listStrR = new List<string>( str);
			heightMsgR = (listStrR.Count * HEIGHT_MSG_LR_LINE1) + HEIGHT_MSG_LR_PLUS;
			heightMsgRStartVal = 0.0f;
			anmStateR = eAnmState.AnmOpen;
			timerMsgR = TIME_ANM_OPCL;
			var rectTransform = goImageMsgR.GetComponent<RectTransform>();
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 0.0f);
		}else{
			flagOpenR = false;
			listStrR.Clear();
			heightMsgR = 0.0f;
			var rectTransform = goImageMsgR.GetComponent<RectTransform>();
			heightMsgRStartVal = rectTransform.sizeDelta.y;
			anmStateR = eAnmState.AnmClose;
			timerMsgR = TIME_ANM_OPCL;
		}
	}

	/// <summary>
	/// Sets both heights to zero and both states to Hide at once. It leaves flagOpenL, flagOpenR
	/// and the stored lists unchanged.
	/// </summary>
	public void ClrAllMsg()
	{
		goTextMsgL.text = "";
		goTextMsgR.text = "";
		{
			var rectTransform = goImageMsgL.GetComponent<RectTransform>();
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 0.0f);
		}
		{
			var rectTransform = goImageMsgR.GetComponent<RectTransform>();
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 0.0f);
		}
		
		timerMsgL = 0.0f;
		timerMsgR = 0.0f;
		anmStateL = eAnmState.Hide;
		anmStateR = eAnmState.Hide;
	}
}
