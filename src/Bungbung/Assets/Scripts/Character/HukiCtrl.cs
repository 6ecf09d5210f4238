/*
 * Shows a balloon with the selected stage as two digits (stage 3 gives Stage：03). FlagSetOK is
 * true only between Open and Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class HukiCtrl : MonoBehaviour
{
	public bool FlagSetOK { get; private set; }

	public void Init() {
		FlagSetOK = false;
		gameObject.SetActive(false);
	}
	public void Open() {
		gameObject.SetActive(true);
		SetNum();
		FlagSetOK = true;
	}
	public void SetNum() {
		TextStage.text = "Stage：" + ((int)GameInfo.StageNumSfaSele).ToString("00");
	}
	public void Close() {
		FlagSetOK = false;
		gameObject.SetActive(false);
	}

	////////////////////
	/// 変数宣言
	/// 
	public Text TextStage;
}
