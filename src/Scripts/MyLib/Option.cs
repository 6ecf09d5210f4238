/*
 * Holds the player options as static state: volumes clamped to 0 to 100, key bindings, the
 * full-screen flag and clear info, plus helpers that build menu text. GameMode and Character store
 * nothing here; they read and write SysData.ThisData, so their values follow whatever save data is
 * loaded. The Change methods switch the value on left or right menu input, and the Str methods
 * format the current value for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// オプション設定
/// </summary>
public static class Option
{
	//	オプション	<
	public enum GameModes {Goat, Sheep, Trick};
	/// <summary>
	/// These values are cast to and from the int in SysData.Troubleshooter, so order matters: sachi
	/// is 0 and kyoha is 1. Reordering the values would change the meaning of stored data.
	/// </summary>
	public enum eTroubleshooter {sachi, kyoha, sizuku, ringo };

	public static readonly int VER_OPTION = 1;
    /// <summary>
    /// GetStrKeyName replaces each key with its value inside a key name. For example, KeypadEnter
    /// becomes PadEnter, and Alpha is removed, so Alpha1 becomes 1.
    /// </summary>
    private static readonly Dictionary<string, string> DictKeyName = new Dictionary<string, string> {
		{"Keypad", "Pad"},
		{"Control", "Ctrl"},
		{"Arrow", "A"},
		{"Alpha", ""},
    };
	public static bool FlagFullScreen { get; set; }
	
	public static GameModes GameMode { 
		get { return SysData.GetGameMode(); }
		set { SysData.SetGameMode(value); }
	}
	public static eTroubleshooter Character {
		get { return SysData.GetTroubleshooter(); }
		set { SysData.SetTroubleshooter(value); }
	}
	private static float volumeBGM;
	private static float volumeSE;
	/// <summary>
	/// Clamps to 0..100, so setting 150 stores 100 and setting -5 stores 0.
	/// </summary>
	public static float VolumeBGM {
		get {return volumeBGM;}
		set {
            if (value < 0)
            {
                volumeBGM = 0;
            }
            else if (100 < value)
            {
                volumeBGM = 100;
            }
            else
            {
                volumeBGM = value;
            }
		}
	}
	/// <summary>
	/// Uses the same 0..100 clamp as VolumeBGM.
	/// </summary>
	public static float VolumeSE {
		get {return volumeSE;}
		set {
            if (value < 0)
            {
                volumeSE = 0;
            }
            else if (100 < value)
            {
                volumeSE = 100;
            }
            else
            {
                volumeSE = value;
            }
        }
    }
	/// <summary>
	/// Converts to a 0..1 scale; for example, 75 gives 0.75.
	/// </summary>
	public static float GetNumVolumeBGM() {
		return VolumeBGM * 0.01f;
	}
	public static float GetNumVolumeSE() {
		return VolumeSE * 0.01f;
	}
	public static KeyCode KeyBtnA { get; set; }
	public static KeyCode KeyBtnB { get; set; }
	public static KeyCode KeyBtnC { get; set; }
	public static KeyCode KeyBtnD { get; set; }
	public static KeyCode Key2ndUp { get; set; }
	public static KeyCode Key2ndDown { get; set; }
	public static KeyCode Key2ndLeft { get; set; }
	public static KeyCode Key2ndRight { get; set; }
	public static int InfoClear { get; set; }
	/// <summary>
	/// Replaces substrings first, then cuts the result to len. With flagEnd2 the last two
	/// characters are kept. For example, LeftControl becomes LeftCtrl (8 characters); with len 6
	/// that gives LeftCt, or Leftrl with flagEnd2.
	/// </summary>
	public static string GetStrKeyName(string keyName, int len, bool flagEnd2) {
		string s = keyName;
		foreach (KeyValuePair<string, string> v in DictKeyName) {
			s = s.Replace(v.Key, v.Value);
		}
		if (s.Length > len) {
			// The check len >= 2 keeps len-2 from going negative in Substring.
			if (flagEnd2 && len >= 2 && s.Length >= 2) {
				s = s.Substring(0, len-2) + s.Substring(s.Length-2, 2);
			} else {
				s = s.Substring(0, len);
			}
		}
		return s;
	}

	public static string GetStrKeyNameMG(string keyName) {		return GetStrKeyName(keyName, 8, false);	}
	public static string GetStrKeyNameEV(string keyName) {		return GetStrKeyName(keyName, 10, false);	}

	/// <summary>
	/// Only sachi and kyoha have a name; every other value gets question marks.
	/// </summary>
	public static string GetCharacterStr(eTroubleshooter ts) {
		string sel = "";
		if (ts == eTroubleshooter.sachi) {
			sel += "さち";
		} else if (ts == eTroubleshooter.kyoha) {
			sel += "きょうは";
		} else {
			sel += "？？？";
		}
		return sel;
	}
	/// <summary>
	/// A TxtAnm of 1 gives two spaces inside the arrows, and any other value gives the one-space
	/// form with a leading space.
	/// </summary>
	public static string GetCharacterStr(int TxtAnm) {
		string s;
		if (TxtAnm == 1) {
			s = "<  " + GetCharacterStr(Character) + "  >";
		} else {
			s = " < " + GetCharacterStr(Character) + " >";
		}
		return s;
	}
	/// <summary>
	/// With only two choices, left and right both swap sachi and kyoha. Any other stored value
	/// becomes sachi.
	/// </summary>
	public static void ChangeCharacter(bool selectLeft) {
		if (selectLeft) {
			if (Character == eTroubleshooter.sachi) {
				Character = eTroubleshooter.kyoha;
			} else if(Character == eTroubleshooter.kyoha) {
				Character = eTroubleshooter.sachi;
			} else {
				Character = eTroubleshooter.sachi;
			}
		} else {
			if(Character == eTroubleshooter.kyoha) {
				Character = eTroubleshooter.sachi;
			} else if (Character == eTroubleshooter.sachi) {
				Character = eTroubleshooter.kyoha;
			} else {
				Character = eTroubleshooter.sachi;
			}
		}
	}
	/// <summary>
	/// Uses the same arrow spacing rule as GetCharacterStr(int). Trick, or any value other than
	/// Goat and Sheep, shows question marks.
	/// </summary>
	public static string GetGameModeStr(int TxtAnm) {
		string s, prefix, suffix;
		if (TxtAnm == 1) {
			prefix = "<  ";
		} else {
			prefix = " < ";
		}
		if (TxtAnm == 1) {
			suffix = "  >";
		} else {
			suffix = " >";
		}
		
		s = prefix;
		if (GameMode == GameModes.Goat) {
			s += "ゴート";
		} else if (GameMode == GameModes.Sheep) {
			s += "シープ";
		} else {
			s += "？？？";
		}
		s += suffix;
		return s;
	}
	/// <summary>
	/// Always uses the single-space arrow form, whatever the TxtAnm setting.
	/// </summary>
	public static string GetGameModeStr() {
		string s;
		s = "< ";
		if (GameMode == GameModes.Goat) {
			s += "ゴート";
		} else if (GameMode == GameModes.Sheep) {
			s += "シープ";
		} else {
			s += "？？？";
		}
		s += " >";
		return s;
	}
	/// <summary>
	/// A line of 1 gives the first description line and any other value gives the second. Trick
	/// returns an empty string.
	/// </summary>
	public static string GetModeText(int line) {
	    string s = "";
	    if (GameMode == GameModes.Sheep) {
			if (line == 1) {
				s = "もこもこした感じのモードです";
			} else {
				s = "わるいゆめをみてね（通常設定）";
			}
		} else if (GameMode == GameModes.Goat) {
	        if (line == 1) {
				s = "無限に空中ジャンプできるモードです";
			} else {
				s = "具合に合わせて処方してね";
			}
		}
	    return s;
	}

	/// <summary>
	/// Swaps Goat and Sheep in either direction, and Trick becomes Sheep. The setter writes the
	/// result to SysData.ThisData.Difficulty.
	/// </summary>
	public static void ChangeGameMode(bool selectLeft) {
		if (selectLeft) {
			if (GameMode == GameModes.Goat) {
				GameMode = GameModes.Sheep;
			} else if(GameMode == GameModes.Sheep) {
				GameMode = GameModes.Goat;
			} else {
				GameMode = GameModes.Sheep;
			}
		} else {
			if(GameMode == GameModes.Sheep) {
				GameMode = GameModes.Goat;
			} else if (GameMode == GameModes.Goat) {
				GameMode = GameModes.Sheep;
			} else {
				GameMode = GameModes.Sheep;
			}
		}
	}
}
