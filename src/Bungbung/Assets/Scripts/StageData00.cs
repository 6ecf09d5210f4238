/*
 * Builds the single area of this stage: InitArea stores the character, sets the stage number and
 * adds the one AreaInfo, so AreaDataList holds exactly CountArea entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageData00 : StageDataBase
{
	//////////////////
	/// 背景
	/// 
	public GameObject back00_01;
	//////////////////
	/// 配置オブジェクト
	/// 
	public GameObject bkKaiga01;
	public GameObject bkTable01;
	public GameObject bkChair01;
	public GameObject sfa01;
	public GameObject nonHm01;
	//////////////////
	/// 配置Objのリスト作成
	/// 
	public List<AreaInfo> AreaDataList = new List<AreaInfo>();
	//////////////////
	/// 
	/// 参照
	/// 
	GameObject char_go;     // キャラクター


	//////////////////
	/// メソッド
	/// 
	protected override void InitArea(GameObject goChar) {

		char_go = goChar;
		ThisStageNum = 0;
		AreaDataList.Add(GetAreaInfo00());
	}
	private AreaInfo GetAreaInfo00() {
		// An area with only the character and no FH. sfa01 gets no coordinates, so its placement
		// is left to AreaInfo, and bkChair01 is added twice, at x -2.75 and -1.45, either side of
		// the table at -2.1.
		AreaInfo areaInfo = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
		areaInfo.AddListBack(back00_01);
		areaInfo.AddListAreaObj(sfa01);
		areaInfo.AddListAreaObj(bkKaiga01, -3.75f, -1.0f);
		areaInfo.AddListAreaObj(bkChair01, -2.75f, 0.5f);
		areaInfo.AddListAreaObj(bkTable01, -2.1f, 0.53f);
		areaInfo.AddListAreaObj(bkChair01, -1.45f, 0.5f);
		areaInfo.AddListAreaObj(nonHm01, -1.45f, 0.96f);
		areaInfo.SetPlayer(char_go, -4.0f, -2.3f, true);
		return (areaInfo);
	}
	public void UpdateAreaInfo(int area) {
	}
	public void UpdateAreaInfoAll() {
	}

	/////////////////
	/// 定数・変数
	public static readonly int CountArea = 1;	//	エリア数
}
