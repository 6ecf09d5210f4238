/*
 * Builds the ten areas of stage one. InitArea stores the character and appends one AreaInfo per
 * builder, in order, so the list index is the area number. Each builder creates an AreaInfo with
 * its kind and FH type and optionally moves the FH start. It then adds a background, placed
 * objects and FH entries, and sets the player start last. Areas 0 and 1 hold only the character;
 * areas 2 to 9 start with FH, and only area 9 pairs that with FH type None and no FH entries.
 */
using System.Collections.Generic;
using UnityEngine;
/// ステージ１：シンプルにソロプレイ
public class StageData01 : StageDataBase
{
	//////////////////
	/// 背景
	/// 
		public GameObject back01_01;
		public GameObject back01_02;
		public GameObject back01_03;
	//////////////////
	/// 配置オブジェクト
	/// 
		public GameObject bk_hik01;
		public GameObject bk_hik02;
		public GameObject bk_hik03;
		public GameObject bk_hik04;
		public GameObject bk_grs01;
		public GameObject bk_grs02;
		public GameObject bk_roc01;
		public GameObject bk_roc02;
		public GameObject bk_roc03;
		public GameObject bk_hsk01;
		public GameObject bk_hata01;
		public GameObject ground1_0;
		public GameObject step_Daikei;
		public GameObject stepStg01_01;
		public GameObject stepMvStg01_01;
		public GameObject stepMvStg01_02;
		public GameObject toge01;
		public GameObject toge02;
		public GameObject toge03;
		public GameObject toge01b;
		public GameObject kbk01;
		public GameObject dnb01;
		public GameObject dnb02;
		public GameObject wf01;
		public GameObject bBall;
		public GameObject coin01;
		public GameObject goal01;
		public GameObject goal02;
		public GameObject obj_board01;
		public GameObject obj_msgObjIV;
		public GameObject OriSw01;      // 檻スイッチ
		public GameObject karihura01;
		public GameObject kurione01;
		public GameObject kmr01;
		public GameObject egt01;
		public GameObject mau;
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
		// The add order defines the area numbers, so inserting or reordering a call shifts every
		// later area.
		AreaDataList.Add(GetAreaInfo00());
		AreaDataList.Add(GetAreaInfo01());
		AreaDataList.Add(GetAreaInfo02());
		AreaDataList.Add(GetAreaInfo03());
		AreaDataList.Add(GetAreaInfo04());
		AreaDataList.Add(GetAreaInfo05());
		AreaDataList.Add(GetAreaInfo06());
		AreaDataList.Add(GetAreaInfo07());
		AreaDataList.Add(GetAreaInfo08());
		AreaDataList.Add(GetAreaInfo09());
	}
	private AreaInfo GetAreaInfo00() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
		add_area.AddListBack(back01_01);
		// Where only one coordinate or none is passed, the remaining values are left to AreaInfo.
		add_area.AddListAreaObj(bk_hik02, -3.0f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		// The message object sits on the player's start point, here and in areas 2, 3 and 4.
		add_area.AddListAreaObj(obj_msgObjIV, -4.5f, -2.55f);
		add_area.AddListAreaObj(obj_board01, 1.1f, -2.4f);
		add_area.AddListAreaObj(kurione01, -1.1f, -1.5f);
		add_area.AddListAreaObj(coin01, -6.0f, -2.55f);
		add_area.AddListAreaObj(goal01, 4.7f, -3.0f);
		add_area.SetPlayer(char_go, -4.5f, -2.55f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo01() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
		add_area.AddListBack(back01_01);
		add_area.AddListAreaObj(bk_hik03, 2.0f);
		add_area.AddListAreaObj(bk_hik03, -2.0f);
		// Two ground pieces at x -11 and 11 are used here instead of one centred at x 0.
		add_area.AddListAreaObj(ground1_0, -11.0f, -4.2f);
		add_area.AddListAreaObj(ground1_0, 11.0f, -4.2f);
		add_area.AddListAreaObj(obj_msgObjIV, -3.5f, -2.55f);
		add_area.AddListAreaObj(obj_board01, 2.0f, -2.5f);
		add_area.AddListAreaObj(coin01, 0.0f, -3.0f);
		add_area.AddListAreaObj(goal02, -2.0f, -1.5f);
		// The fifth argument is passed as true only in areas 1, 4 and 7, each of which starts the
		// player at a positive x.
		add_area.SetPlayer(char_go, 4.5f, -2.55f, true, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo02() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		add_area.AddListBack(back01_01);
		add_area.AddListAreaObj(bk_hik01, 4.0f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(obj_msgObjIV, -4.7f, -2.55f);
		add_area.AddListAreaObj(obj_board01, -4.7f, -2.0f);
		add_area.AddListAreaObj(kurione01, -6.2f, -0.55f);
		add_area.AddListAreaObj(kurione01, -3.3f, -0.55f);
		add_area.AddListAreaObj(coin01, -6.0f, -1.2f);
		add_area.AddListAreaObj(goal02, 3.0f, 1.5f);
		// Each AddListFH call adds its own entry, so this area gets six kbk01 and one dnb01, seven
		// in all.
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(dnb01);
		add_area.SetPlayer(char_go, -4.7f, -2.55f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo03() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		// Called right after construction to override the FH start position; area 8 uses the same
		// -2.75 and area 9 uses -2.0, while the other areas keep the value AreaInfo sets.
		add_area.SetPosStartFH(-2.75f);
		add_area.AddListBack(back01_01);
		add_area.AddListAreaObj(bk_hik03, -4.0f);
		add_area.AddListAreaObj(bk_hik03, -2.0f);
		add_area.AddListAreaObj(bk_hik03, 4.0f);
		add_area.AddListAreaObj(bk_hik03, 4.5f);
		add_area.AddListAreaObj(bk_hik04, 1.0f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(obj_msgObjIV, -4.7f, -2.55f);
		add_area.AddListAreaObj(obj_board01, -4.7f, -2.0f);
		add_area.AddListAreaObj(kmr01, 4.2f);
		add_area.AddListAreaObj(coin01, -1.0f, 0.0f);
		add_area.AddListAreaObj(goal02, 2.5f, 0.5f);
		// Two kbk01 and two wf01 give this area four FH entries of mixed kinds, unlike the
		// kbk01-only list of area 4.
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(wf01);
		add_area.AddListFH(wf01);
		add_area.SetPlayer(char_go, -4.7f, -2.55f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo04() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		add_area.AddListBack(back01_01);
		add_area.AddListAreaObj(bk_hik03, -3.0f);
		add_area.AddListAreaObj(bk_hik02, 3.0f);
		add_area.AddListAreaObj(step_Daikei, -1.2f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(obj_msgObjIV, 5.0f, -2.55f);
		add_area.AddListAreaObj(obj_board01, 5.0f, -2.0f);
		add_area.AddListAreaObj(coin01, 0.0f, 0.8f);
		add_area.AddListAreaObj(goal02, -4.5f, 1.5f);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.SetPlayer(char_go, 5.0f, -2.55f, true,true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo05() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		// Areas 5 to 8 switch to back01_02; only area 9 uses back01_03.
		add_area.AddListBack(back01_02);
		add_area.AddListAreaObj(bk_roc03, -3.0f);
		add_area.AddListAreaObj(bk_grs01, 0.0f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(obj_board01, -4.0f, -1.0f);
		add_area.AddListAreaObj(OriSw01, 0.0f);
		add_area.AddListAreaObj(coin01, 3.0f, -1.7f);
		add_area.AddListAreaObj(goal01, 3.0f, -3.0f);
		add_area.AddListFH(dnb01);
		add_area.AddListFH(dnb01);
		// Two dnb01 and one dnb02; areas 5 and 7 are the only ones using dnb02.
		add_area.AddListFH(dnb02);
		add_area.SetPlayer(char_go, -4.0f, -2.55f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo06() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		add_area.AddListBack(back01_02);
		add_area.AddListAreaObj(bk_roc01, 5.5f);
		add_area.AddListAreaObj(bk_grs01, -5.0f);
		add_area.AddListAreaObj(bk_grs01, 1.0f);
		add_area.AddListAreaObj(bk_grs01, 1.5f);
		add_area.AddListAreaObj(bk_hsk01);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(karihura01, 1.0f, -3.0f);
		add_area.AddListAreaObj(OriSw01, -2.0f);
		add_area.AddListAreaObj(coin01, 6.0f, -2.55f);
		// The goal passes explicit flags here and in areas 7 and 8; the other goals leave those
		// values to AreaInfo.
		add_area.AddListAreaObj(goal01, 4.0f, -3.0f, false, true);
		// A single kbk01, which with area 8's single bBall is the shortest FH list among areas 2
		// to 8.
		add_area.AddListFH(kbk01);
		add_area.SetPlayer(char_go, -4.5f, -2.55f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo07() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		add_area.AddListBack(back01_02);
		add_area.AddListAreaObj(bk_roc03, 1.5f);
		add_area.AddListAreaObj(bk_grs02, -5.0f, 1.03f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		// A second ground piece at x 12.9 sits one unit higher than the main one at y -4.2.
		add_area.AddListAreaObj(ground1_0, 12.9f, -3.2f);
		// The step, the spikes under it, the coin and the goal all share x -4.5.
		add_area.AddListAreaObj(stepStg01_01, -4.5f, 0.5f);
		add_area.AddListAreaObj(toge02, -4.5f, 0.03f);
		// Spikes are laid every 1.55 units from x -5.7. Skipping ii == 1 leaves out the one at
		// -4.15, so five spikes sit at -5.7, -2.6, -1.05, 0.5 and 2.05.
		for (int ii = 0; ii < 6; ii++) {
			if (ii !=	1) {
				add_area.AddListAreaObj(toge01, -5.7f + ( ii * 1.55f ), -3.1f);
			}
		}
		add_area.AddListAreaObj(obj_board01, 5.0f, -0.5f);
		add_area.AddListAreaObj(kurione01, 1.0f, -1.0f);
		add_area.AddListAreaObj(coin01, -4.5f, -1.4f);
		add_area.AddListAreaObj(goal01, -4.5f, 1.0f, false, false);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(kbk01);
		add_area.AddListFH(dnb01);
		add_area.AddListFH(dnb02);
		add_area.AddListFH(wf01);
		add_area.SetPlayer(char_go, 4.0f, -1.55f, true, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo08() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
		add_area.SetPosStartFH(-2.75f);
		add_area.AddListBack(back01_02);
		add_area.AddListAreaObj(bk_roc03, 1.5f);
		add_area.AddListAreaObj(bk_grs02, -5.9f, -1.48f);
		add_area.AddListAreaObj(ground1_0, 0.0f, -4.2f);
		add_area.AddListAreaObj(stepStg01_01, -5.6f, -2.0f);
		add_area.AddListAreaObj(stepStg01_01, 6.0f, -2.0f);
		// Nine spikes with no gap, from x -5.7 to -5.7 + 8 * 1.55 = 6.7.
		for (int ii = 0; ii < 9; ii++) {
				add_area.AddListAreaObj(toge01, -5.7f + (ii * 1.55f), -3.1f);
		}
		add_area.AddListAreaObj(egt01, -6.2f, -1.54f);
		add_area.AddListAreaObj(coin01, -0.5f, 0.0f);
		add_area.AddListAreaObj(goal02, 4.5f,-0.3f,false,true);
		// A single bBall is the only FH entry in this area.
		add_area.AddListFH(bBall);
		add_area.SetPlayer(char_go, -5.1f, -1.05f, true);
		return (add_area);
	}
	private AreaInfo GetAreaInfo09() {
		AreaInfo add_area = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.None);
		add_area.SetPosStartFH(-2.0f);
		add_area.AddListBack(back01_03);
		add_area.AddListAreaObj(bk_hata01);
		add_area.AddListAreaObj(obj_board01, -5.5f, -1.5f);
		// Three stepMvStg01_01 and one stepMvStg01_02 are placed here, and this is the only area
		// that uses either.
		add_area.AddListAreaObj(stepMvStg01_02, 0.5f, -2.5f);
		add_area.AddListAreaObj(stepMvStg01_01, -0.5f, -1.4f);
		add_area.AddListAreaObj(stepMvStg01_01, -3.5f, -0.3f);
		add_area.AddListAreaObj(stepMvStg01_01, -3.5f, 1.9f);
		add_area.AddListAreaObj(stepStg01_01, -5.5f, -2.9f);
		add_area.AddListAreaObj(stepStg01_01, 5.7f, -2.2f);
		// Nine spikes from x -6.0 to 6.4, set at y -3.4, which is 0.3 lower than in areas 7 and 8.
		for (int ii = 0; ii < 9; ii++) {
			add_area.AddListAreaObj(toge01, -6.0f + (ii * 1.55f), -3.4f);
		}
		add_area.AddListAreaObj(stepStg01_01, 0.0f, -3.2f);
		add_area.AddListAreaObj(coin01, 3.5f, -1.8f);
		// mau gets no coordinates, and this is the only area with no goal object.
		add_area.AddListAreaObj(mau);
		add_area.SetPlayer(char_go, -5.2f, -2.1f, true);
		return (add_area);
	}
	public void UpdateAreaInfo(int area) {
	}
	public void UpdateAreaInfoAll() {
	}

	/////////////////
	/// 定数・変数
	public static readonly int CountArea = 10;	//	エリア数

}
