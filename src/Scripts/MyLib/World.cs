/*
 * Holds shared world constants and small runtime state: map sizes as multiples of 12.8, fixed
 * ground and wall positions, a sine and cosine lookup table, the frame-rate boost, the current
 * death-line height, and pause control through Time.timeScale.
 */
using System;
using UnityEngine;

/// <summary>
///  World Const
/// 
/// 座標軸
/// マップ横幅A1サイズ：12.8である
/// 
/// </summary>
public static class World {
	public static readonly float TIME_LOW_FPS = 0.033340f; //30FPS,60FPS基準
	public static readonly float TIME_WNG_FPS = 0.05f; //20FPS基準,移動判定はゆるくしないと
	public static readonly float MARGIN_CAMERA = 0.1f;
	public static readonly float MARGIN_CAMERA_HALF = 0.05f;
	public static readonly float SIZE_1MAP = 12.8f; //マップ縦横サイズ　A Size 1 Pic
	public static readonly float SIZE_2MAP = SIZE_1MAP*2; //地図２枚分
	public static readonly float SIZE_3MAP = SIZE_1MAP*3; //地図３枚分
	public static readonly float SIZE_HALFMAP = 6.4f; //マップ半分(サイズの半分)
	public static readonly float SIZE_MAP3P4 = 9.6f; //マップの４分の３
	public static readonly float SIZE_MAPMAX = SIZE_1MAP * 7;
	public static readonly float POS_BTM_Y_CENTER = -3.15f; //画面下　カメラではなく　地面中央座標
	public static readonly float POS_BTM_Y = -2.85f; //画面下　地面上端
	public static readonly float POS_DNF_Y = -2.2f; //死を認識させるライン位置y
	public static readonly float POS_DNF_Y_LOW = -2.5f; //死を認識させるライン位置y
	/// <summary>
	/// Starts at POS_DNF_Y; SetPosNowDNFY switches between this and the lower line.
	/// </summary>
	public static float PosNowDNFY {get; private set;} = POS_DNF_Y;
	/// <summary>
	/// Works out to -2.85 - (-2.2), which is -0.65.
	/// </summary>
	public static readonly float OFFSET_DNF = POS_BTM_Y - POS_DNF_Y; //PLEX除外
	public static readonly float POS_DLINE_Y = -8.1f;
	public static readonly float POS_WALLSD_T = 16f; //壁サイドライン欠如
	public static readonly float POS_WALLSD_B = -8.6f;
	public static readonly float POS_WALLSD_L = -17f;
	public static readonly float POS_WALLSD_R = 94f;
	public static readonly float DOX_PLAYER_R = 4.5f;
	public static readonly float DOX_GATE_R = 5.5f;
	public static readonly float POS_TREE_Y = 0.825f;
	public static readonly int NUM_TABLE_ROUND = 360; //テーブル座標初期化
	private static bool flagInit = false; //テーブル座標初期化
	private static Vector2[] posCoef = new Vector2[NUM_TABLE_ROUND]; //テーブル座標初期化
	public static bool FlagInit { get { return flagInit; } }
	public static Vector2[] TableRound { get { return posCoef; } }
	/// <summary>
	/// Must run before TableRound is read. Entry i holds (sin, cos) of i degrees, so x is the sine;
	/// entry 90 is about (1, 0).
	/// </summary>
	public static void Init () { //テーブル座標初期化
		float sin, cos;
		for (int i = 0; i < NUM_TABLE_ROUND; i++) {
			sin = (float)Math.Sin(Math.PI / 180 * i);
			cos = (float)Math.Cos(Math.PI / 180 * i);
			posCoef[i] = new Vector2(sin, cos);
		}
		flagInit = true;
	}
	public static readonly string RETURN = "\n";
	public static readonly string RETURN2 = "\n\n";

	public static int AreaSize { get; private set;}
	/// <summary>
	/// Gives the distance from the first map to the last. A size of 3 gives 25.6, and a size of 0
	/// gives -12.8.
	/// </summary>
	public static float AreaRangeMax { get { return (AreaSize-1) * SIZE_1MAP; } }
	public static void SetAreaSize(int size) {
		AreaSize = size;
	}
	public static float BoostFPS { get; private set; }
	/// <summary>
	/// Caps the factor at 3 but sets no lower bound.
	/// </summary>
	public static void SetBoostFPS(float fb) {
		if(fb > 3) {fb = 3;}
		BoostFPS = fb;
	}
	/// <summary>
	/// A BoostFPS of 0 means unset and returns baseVal unchanged; a boost of 2 turns 0.5 into 1.
	/// </summary>
	public static float GetBoostFPSVal(float baseVal) {
		float tmp = baseVal;
		if (BoostFPS != 0) {
			tmp = baseVal * BoostFPS;
		}
		return tmp;
	}
	public static void SetPosNowDNFY(bool setLow) {
		if (setLow) {
			PosNowDNFY = POS_DNF_Y_LOW;
		} else {
			PosNowDNFY = POS_DNF_Y;
		}
	}
	
	private static bool flagNowStop = false;
	/// <summary>
	/// Records the pause state and freezes or resumes time to match.
	/// </summary>
	public static void SetPose(bool set) {
		flagNowStop = set;
		if (set) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	/// <summary>
	/// Can freeze time, but only resumes it if SetPose has not paused, so lifting this pause cannot
	/// undo a SetPose pause.
	/// </summary>
	public static void SetPoseL(bool set) {
		if (set) {
			Time.timeScale = 0;
		} else {
			if (!flagNowStop) {
				Time.timeScale = 1;
			}
		}
	}
}
