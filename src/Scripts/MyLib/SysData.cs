/*
 * Holds the current save state in one shared SysInfo instance, ThisData, along with static helpers
 * that read and write it and build the text saved to file. Coins form a stage-by-area bool grid
 * that is packed into one int per stage, as bit flags, for saving. Flags is an int array indexed
 * by eFlags. Option's GameMode and Character route here and are stored as the ints Difficulty and
 * Troubleshooter. Assigning ThisData swaps in a whole save at once.
 */
using System;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization;

/// <summary>
/// システムデータ
/// </summary>
[DataContract]
public static class SysData {
	/// <summary>
	/// Sets the coin grid size, 10 stages by 16 areas; each stage's 16 areas fit in the low bits of
	/// one int.
	/// </summary>
	public static readonly int COIN_STAGE_MAX = 10;
	public static readonly int COIN_AREA_MAX = 16;
	public static readonly int COUNT_FLAGS_MAX = 100;
	
	[DataContract]
	public class SysInfo {
		public static readonly int COUNT_ELEMENT = 10;
		/// <summary>
		/// Sets the width of the coin line in the save text: ten stage values plus padding zeros
		/// make 100 fields.
		/// </summary>
		public static readonly int COUNT_ELEMENT_CO_FL = 100;
		/// <summary>
		/// Sets the upper bound for Laps; the setter clamps values into 0..999999.
		/// </summary>
		public static readonly int COUNT_VAL_MAX = 999999;
		private int LapsEnt;
		[DataMember]	public string Date { get; set; }
		[DataMember]	public string MakeVer { get; set; }
		[DataMember]	public int Laps {
			get { return LapsEnt; }
			set {
				if (value < 0) {
					LapsEnt = 0;
				} else if (value > COUNT_VAL_MAX) {
					LapsEnt = COUNT_VAL_MAX;
				} else {
					LapsEnt = value;
				}
			}
		}
		[DataMember]	public int Troubleshooter { get; set; }
		[DataMember]	public int Difficulty { get; set; }
		/// <summary>
		/// FrontStage and NewStage start at 1 and FrontArea at 0, the same values Clear writes.
		/// </summary>
		[DataMember]	public int FrontStage {get; set;} = 1;
		[DataMember]	public int FrontArea {get; set;}
		[DataMember]	public int NewStage {get; set;} = 1;
		[DataMember]	public bool[,] Coins { get; set; }
		[DataMember]	public int[] Flags { get; set; }
		
		/// <summary>
		/// Runs a full reset so that Coins and Flags are allocated before any coin or flag call
		/// indexes them.
		/// </summary>
		public SysInfo () {
			Clear(false);
		}
		/// <summary>
		/// Copies bit i of saveVal into area i. For example, saveVal 5 (binary 101) sets areas 0
		/// and 2 and clears the rest. Bits above 15 are ignored, and a stageNum outside 0..9
		/// throws.
		/// </summary>
		public void SetCoins(int saveVal, int stageNum) {
			bool setFlag = false;
			for (int i = 0; i < COIN_AREA_MAX; i++) {
				setFlag = ((saveVal >> i) & 1) == 1;
				Coins[stageNum, i] = setFlag;
			}
		}
		/// <summary>
		/// Works as the inverse of SetCoins: each collected area i adds 1 &lt;&lt; i, so areas 0
		/// and 2 give 5. The result stays between 0 and 65535.
		/// </summary>
		public int GetCoins(int stageNum) {
			int val = 0;
			for (int i = 0; i < COIN_AREA_MAX; i++) {
				val = val + ((Coins[stageNum, i] ? 1 : 0) << i);
			}
			return val;
		}
		public void ClearCoins() {
			Array.Clear(Coins, 0, Coins.Length);
		}
		/// <summary>
		/// When isLaps is true, a new lap starts: Laps goes up by one, Troubleshooter and
		/// Difficulty are kept, and progress, coins and flags are reset. When it is false,
		/// everything resets, with Laps at 0 and Difficulty at 1, which is Sheep.
		/// </summary>
		public void Clear(bool isLaps) {
			if (isLaps) {
				Date = "";
				MakeVer = "";
				// Goes through the Laps setter, so the count stops at 999999.
				Laps ++;
				
				
				FrontStage = 1;
				FrontArea = 0;
				NewStage = 1;
				Coins = new bool[COIN_STAGE_MAX, COIN_AREA_MAX];
				Flags = new int[COUNT_FLAGS_MAX];
			} else {
				Date = "";
				MakeVer = "";
				Laps = 0;
				Troubleshooter = 0;
				Difficulty = 1;
				
				FrontStage = 1;
				FrontArea = 0;
				NewStage = 1;
				Coins = new bool[COIN_STAGE_MAX, COIN_AREA_MAX];
				Flags = new int[COUNT_FLAGS_MAX];
			}
		}
	}
	public static SysInfo ThisDataEnt = new SysInfo();
	public static SysInfo ThisData { get { return ThisDataEnt; } set { ThisDataEnt = value; } }
	
	public static int NumLoadFile		{ get; set; }
	public static int GetFrontStage() { return ThisData.FrontStage; }
	public static int GetFrontArea() { return ThisData.FrontArea; }
	/// <summary>
	/// Ignores indices out of range without any error, whereas SetNumCoins and GetNumCoins index
	/// the grid directly.
	/// </summary>
	public static void AddCoins(int stageNum, int areaNum) {
		if ((stageNum >= 0 && stageNum < COIN_STAGE_MAX) 
				&& (areaNum >= 0 && areaNum < COIN_AREA_MAX)) {
			ThisData.Coins[stageNum, areaNum] = true;
		}
	}
	public static void SetNumCoins(int stageNum, int saveVal) {		ThisData.SetCoins(saveVal, stageNum);	}
	/// <summary>
	/// Counts the areas collected in one stage, a value from 0 to 16.
	/// </summary>
	public static int GetNumCoins(int stageNum) {
		int count = 0;
		for (int i = 0; i < COIN_AREA_MAX; i++) {
			count += ThisData.Coins[stageNum, i] ? 1 : 0;
		}
		return count;
	}
	public static void ClearCoins() {		ThisData.ClearCoins();	}
	
	/// <summary>
	/// Takes a snapshot of the save fields when it is built; later changes to ThisData do not reach
	/// it.
	/// </summary>
	public class LoadGameInfo {
		public string Date { get; private set; }
		public int LastStage { get; private set; }
		public int LastArea { get; private set; }
		public int Troubleshooter { get; private set; }
		public LoadGameInfo(string _Date, int _LastStage, int _LastArea, int _Troubleshooter) {
			Date = _Date;
			LastStage = _LastStage;
			LastArea = _LastArea;
			Troubleshooter = _Troubleshooter;
		}
		public bool CheckVoid() {
			return Date == "";
		}
		public bool CheckEnding() {
			return LastStage == (int)GameInfo.SNum.Ending;
		}
		/// <summary>
		/// Builds the slot label. The ending stage shows the clear-data label and stage 0 shows
		/// Home. Any other stage shows stage-area with the area one-based, so stage 3, area 0 gives
		/// Stage：03-01. The character name follows in full-width brackets.
		/// </summary>
		public string GetStrCPInfo () {
			string s = "Stage：";
			if (CheckEnding()) {
				s = "クリアデータ";
			} else if (LastStage == 0) {
				s += "Home";
			} else {
				s = s + LastStage.ToString("00") 
					+ "-" + (LastArea+1).ToString("00");
			}
			string cs = Option.GetCharacterStr((Option.eTroubleshooter)Troubleshooter);
			s = s + "（" + cs + "）";
			return s;
		}
		/// <summary>
		/// Leaves Troubleshooter unchanged.
		/// </summary>
		public void Clear() {
			Date = "";
			LastStage = 0;
			LastArea = 0;
		}
	}
	
	public static LoadGameInfo GetLoadGameInfo() {
		return new LoadGameInfo(ThisData.Date, ThisData.FrontStage, ThisData.FrontArea, ThisData.Troubleshooter);
	}

	/// <summary>
	/// Casts without a range check, so any stored int passes through as a GameModes value.
	/// </summary>
	public static Option.GameModes GetGameMode() {
		return (Option.GameModes)ThisData.Difficulty; 
	}
	public static void SetGameMode(Option.GameModes val) { 
		ThisData.Difficulty = (int)val;
	}
	public static Option.eTroubleshooter GetTroubleshooter() {
		return (Option.eTroubleshooter)ThisData.Troubleshooter;
	}
	public static void SetTroubleshooter(Option.eTroubleshooter val) {
		ThisData.Troubleshooter = (int)val;
	}
	
	public enum eFlags {
		mainScEvNum
	};
	/// <summary>
	/// Indexes into the 100-slot Flags array by eFlags; mainScEvNum is slot 0.
	/// </summary>
	public static void SetFlags(eFlags flag, int num) {
		ThisData.Flags[(int)flag] = num;
	}
	public static int GetFlags(eFlags flag) {
		return ThisData.Flags[(int)flag];
	}
	public static void ClearData(bool isLaps) {
		ThisData.Clear(isLaps);
	}
	
	/// <summary>セーブデータ用文字列生成</summary>
	public static string GetCsvDataSc() {
		// Writes four lines: the date, the app version, ten header fields (six values and four
		// zero placeholders), then 100 coin fields and finally 100 flag fields. Fields on a line
		// are joined by SaveDataCtrl.SEP.
		StringBuilder str = new StringBuilder();
		str.Append(GetStrNowDate() + SaveDataCtrl.CRLF);
		str.Append(Application.version + SaveDataCtrl.CRLF);
		str.Append(ThisData.Laps.ToString() + SaveDataCtrl.SEP);
		str.Append(ThisData.Troubleshooter.ToString() + SaveDataCtrl.SEP);
		str.Append(ThisData.Difficulty.ToString() + SaveDataCtrl.SEP);
		str.Append(ThisData.FrontStage.ToString() + SaveDataCtrl.SEP);
		str.Append(ThisData.FrontArea.ToString() + SaveDataCtrl.SEP);
		str.Append(ThisData.NewStage.ToString() + SaveDataCtrl.SEP);
		str.Append("0" + SaveDataCtrl.SEP);
		str.Append("0" + SaveDataCtrl.SEP);
		str.Append("0" + SaveDataCtrl.SEP);
		str.Append("0" + SaveDataCtrl.CRLF);
		for (int i = 0; i < COIN_STAGE_MAX; i++) {
			str.Append(ThisData.GetCoins(i).ToString() + SaveDataCtrl.SEP);
		}
		// Pads the coin line: 10 stage values, then 89 zeros here, then the closing zero makes 100
		// fields.
		for (int i = 0; i < SysInfo.COUNT_ELEMENT_CO_FL - COIN_STAGE_MAX - 1; i++) {
			str.Append("0" + SaveDataCtrl.SEP);
		}
		str.Append("0" + SaveDataCtrl.CRLF);
		// Writes the last flag after the loop so the line ends with CRLF instead of SEP.
		for (int i = 0; i < COUNT_FLAGS_MAX - 1; i++) {
			str.Append(ThisData.Flags[i].ToString() + SaveDataCtrl.SEP);
		}
		str.Append(ThisData.Flags[COUNT_FLAGS_MAX - 1].ToString() + SaveDataCtrl.CRLF);
		return str.ToString();
	}
	/// <summary>現在の日時文字列生成</summary>
	private static string GetStrNowDate() {
		// Formats with the current culture, so the saved date text depends on the machine's
		// locale.
		return System.DateTime.Now.ToString();
	}
	
	/// <summary>
	/// Copies the current stage and area from GameInfo so that the next GetCsvDataSc or
	/// GetLoadGameInfo call reflects them.
	/// </summary>
	public static void SetSAData() {
		ThisData.FrontStage = (int)GameInfo.StageNum;
		ThisData.FrontArea = GameInfo.AreaNum;
	}
}
