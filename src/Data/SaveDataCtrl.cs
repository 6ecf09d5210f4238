/*
 * Stores the game's settings and its save slots as comma-separated text files in one save folder,
 * whose location depends on the runtime platform. The folder must exist before any write, which
 * Init ensures. LoadOption resets the keys to defaults, then hands a parsed 20-number record to
 * InputOption; SaveOption writes the same layout back. LoadData reads the five lines of a slot
 * file in order and hands each to a checker that writes into SysData, and any failure clears
 * SysData again so no partly read slot survives. SaveData writes to the slot that LoadData last
 * selected.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SaveDataCtrl : MonoBehaviour
{
    /// <summary>
    /// Prefix shared by the option, game-slot and deletion file names.
    /// </summary>
    static public readonly string GTFH = "12s_";
    static private readonly string BKSL = "/";
    /// <summary>
    /// Field separator for option records and for save-file rows; SEP_DOT splits only the version
    /// line.
    /// </summary>
    static public readonly char SEP = ',';
    static public readonly char SEP_DOT = '.';
    static public readonly string CRLF = "\r\n";
    private static readonly string NAME_OPTIONFILE = GTFH + "OptionData.save";
    /// <summary>
    /// One file per save slot. The list index is the slot number used by LoadData, SaveData and
    /// DelDataFile, so COUNT_GAMEFILES is three.
    /// </summary>
    private static readonly List<string> NAME_GAMEFILES = new List<string>
    {
        GTFH + "GameData0.save",
        GTFH + "GameData1.save",
        GTFH + "GameData2.save"
    };
    private static readonly string NAME_SAVEDIR = "svdat";
    /// <summary>
    /// Holds a copy of the most recently deleted slot; each deletion overwrites it.
    /// </summary>
    private static readonly string NAME_DELFILE = GTFH + "DelData.save";
    /// <summary>
    /// A slot file must supply this many lines, read as rows 0 to 4: date, version, system values,
    /// coins and flags.
    /// </summary>
    static public readonly int MAX_ROW_SYS = 5;    //セーブデータのヘッダ行目含めた
    static public readonly int MAX_COL_SC = 100;
    /// <summary>
    /// A version line must split on dots into exactly this many integer cells.
    /// </summary>
    static public int COUNT_VER_CELL = 3;  //セーブVer格納csvセル数
    /// <summary>
    /// LoadOption rejects an option file unless it splits into exactly this many fields; SaveOption
    /// writes 20.
    /// </summary>
    private static readonly int NUM_OPTION = 20;       //設定項目の数
    public static int COUNT_GAMEFILES { get { return NAME_GAMEFILES.Count; } } //セーブデータ最大数
    /// <summary>
    /// Static, so every SaveDataCtrl instance sees the same flag. LoadData and ClearData both set
    /// it, whether or not a file was read.
    /// </summary>
    private static bool flagLoaded = false;
    public bool FlagLoaded { get { return flagLoaded; } private set { flagLoaded = value; } }

    static List<int> listSceData = new List<int>();

    /// <summary>
    /// Returns true when the save folder already existed or was created. Any exception from
    /// creation is swallowed and yields false, which leaves the folder missing.
    /// </summary>
    public bool Init()
    {
        bool retFlag = false;

        if (Directory.Exists(GetDirPath()) == false)
        {
            try
            {
                Directory.CreateDirectory(GetDirPath());
                retFlag = true;
            }
            catch (System.UnauthorizedAccessException)
            {

            }
            catch
            {
            }
        }
        else
        {
            retFlag = true;
        }

        return retFlag;
    }

    public void LoadOption()
    {
        // Defaults are set first, so a missing file, a wrong field count or any non-integer field
        // leaves them in place. The record is applied only when all 20 fields parse.
        InfoKey.SetKeyDefault();
        bool flagSucc = true;
        List<int> numList = new List<int>();

        string path = GetDirPath() + BKSL + NAME_OPTIONFILE;
        if (File.Exists(path)) //ファイルが存在しているとき
        {
            string dataAll = "";
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                dataAll = sr.ReadToEnd();
            }

            // The whole file is one record. For example, 20 comma-separated numbers pass, while 19
            // or 21 fields are rejected.
            string[] dataSplit = dataAll.Split(SEP);
            if (dataSplit.Length == NUM_OPTION)
            {
                int val;
                foreach (string tmpStr in dataSplit)
                {
                    if (int.TryParse(tmpStr, out val) == false)
                    {
                        flagSucc = false;
                        break;
                    }
                    else
                    {
                        numList.Add(val);
                    }
                }
            }
            else
            {
                flagSucc = false;
            }
        }
        else
        {
            flagSucc = false;
        }

        if (flagSucc)   //数字列読み込み成功してたら適用
        {
            InputOption(numList);
        }
    }

    /// <summary>
    /// Expects the layout SaveOption writes. Index 0 is the option version and is skipped; 1 to 4
    /// are clear info, full screen, BGM volume and SE volume; 5 to 12 are the eight key bindings.
    /// Indices 13 onward are never read, but the list needs at least 13 entries.
    /// </summary>
    public void InputOption(List<int> numDataList)
    {
        int index = 1;

        Option.InfoClear = numDataList[index++];
        // Any nonzero value means full screen, so 1 and 2 both give true.
        Option.FlagFullScreen = (numDataList[index++] != 0) ? true : false;
        Option.VolumeBGM = numDataList[index++];
        Option.VolumeSE = numDataList[index++];
        // A key value is applied only when it is a defined KeyCode and KeySetProc.CheckDNUseKey
        // returns false for it. Otherwise the current binding, the default after LoadOption,
        // stays. The same test repeats for each key below.
        if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
        {
            //なんもしない
        }
        else
        {
            if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
            {
                Option.KeyBtnA = (KeyCode)numDataList[index];
            }
        }
        // The index advances outside the check, so a rejected key still moves on to the next
        // field.
        index++;
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.KeyBtnB = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.KeyBtnC = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.KeyBtnD = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.Key2ndUp = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.Key2ndDown = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.Key2ndLeft = (KeyCode)numDataList[index];
                }
            }
            index++;
        }
        {
            if (System.Enum.IsDefined(typeof(KeyCode), numDataList[index]) == false)
            {
                //なんもしない
            }
            else
            {
                if (KeySetProc.CheckDNUseKey((KeyCode)numDataList[index]) == false)
                {
                    Option.Key2ndRight = (KeyCode)numDataList[index];
                }
            }
            index++;
        }

    }

    /// <summary>
    /// Writes 20 fields in the order InputOption reads them, version first. Volumes and keys are
    /// stored as integers.
    /// </summary>
    public void SaveOption()
    {
        StringBuilder buildStr = new StringBuilder();
        int flagInt = (Option.FlagFullScreen == true) ? 1 : 0;

        buildStr.Append(Option.VER_OPTION.ToString() + SEP.ToString());
        buildStr.Append(Option.InfoClear.ToString() + SEP.ToString());
        buildStr.Append(flagInt.ToString() + SEP.ToString());
        buildStr.Append(((int)Option.VolumeBGM).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.VolumeSE).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.KeyBtnA).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.KeyBtnB).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.KeyBtnC).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.KeyBtnD).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.Key2ndUp).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.Key2ndDown).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.Key2ndLeft).ToString() + SEP.ToString());
        buildStr.Append(((int)Option.Key2ndRight).ToString() + SEP.ToString());
        // These fixed values fill fields 14 to 20: the 13 real fields plus these 7 reach
        // NUM_OPTION, so the record passes LoadOption's count check.
        buildStr.Append("14" + SEP.ToString());
        buildStr.Append("15" + SEP.ToString());
        buildStr.Append("16" + SEP.ToString());
        buildStr.Append("17" + SEP.ToString());
        buildStr.Append("18" + SEP.ToString());
        buildStr.Append("19" + SEP.ToString());
        buildStr.Append("20");    //end is NO-COMMA

        // Replaces the option file rather than appending, and throws if the save folder does not
        // exist.
        using (StreamWriter sw = new StreamWriter(GetDirPath() + BKSL + NAME_OPTIONFILE, false, Encoding.UTF8))
        {
            sw.Write(buildStr.ToString());
        }
    }

    /// <summary>
    /// Stores the slot index in SysData.NumLoadFile before validating it, then clears the current
    /// data. A valid slot file must give five lines that each pass their checker; the loop stops at
    /// the first failure, and a file with fewer than five lines also fails. On any failure SysData
    /// is cleared again, so values applied by earlier rows are discarded. FlagLoaded ends true in
    /// every case, including a missing file.
    /// </summary>
    public void LoadData(int index)
    {
        bool flagSucc = true;

        SysData.NumLoadFile = index;

        ClearData();

        if (SysData.NumLoadFile < 0 || SysData.NumLoadFile >= COUNT_GAMEFILES)
        {
            flagSucc = false;
        }
        else
        {
            string path = GetDirPath() + BKSL + NAME_GAMEFILES[SysData.NumLoadFile];
            if (File.Exists(path)) //ファイルが存在しているとき
            {
                SysData.ClearData(false);
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    int rowCount = 0;
                    bool tmpFlg = false;
                    // Peek returns -1 at end of file, so a short file leaves rowCount below
                    // MAX_ROW_SYS. Lines after the fifth are ignored.
                    while (sr.Peek() > -1 && rowCount < MAX_ROW_SYS)
                    {
                        if (rowCount == 0)
                        {
                            tmpFlg = CheckLoadDate(sr.ReadLine());
                        }
                        else if (rowCount == 1)
                        {
                            tmpFlg = CheckVerDate(sr.ReadLine());
                        }
                        else if (rowCount == 2)
                        {
                            tmpFlg = CheckLoadSystem(sr.ReadLine());
                        }
                        else if (rowCount == 3)
                        {
                            // Rows 3 and 4 share one format; the flag selects coins for row 3 and
                            // flags for row 4.
                            tmpFlg = CheckLoadSystemCoFl(sr.ReadLine(),true);
                        }
                        else if (rowCount == 4)
                        {
                            tmpFlg = CheckLoadSystemCoFl(sr.ReadLine(), false);
                        }

                        if (tmpFlg == false)
                        {
                            flagSucc = false;
                            break;
                        }
                        rowCount++;
                    }
                    if (rowCount < MAX_ROW_SYS)
                    {
                        flagSucc = false;
                    }
                }
            }
            else
            {
                flagSucc = false;
            }
        }

        if (flagSucc == false)
        {
            SysData.ClearData(false);
        }
        FlagLoaded = true;
    }

    /// <summary>
    /// Accepts any text, so the date row never fails a load.
    /// </summary>
    private bool CheckLoadDate(string loadData)
    {
        SysData.ThisData.Date = loadData;

        return true;
    }

    /// <summary>
    /// Stores the text first, then requires exactly COUNT_VER_CELL integer parts: "1.0.2" passes,
    /// while "1.0" or "1.0.b" fails. A stored invalid value is cleared later by LoadData's failure
    /// path.
    /// </summary>
    private bool CheckVerDate(string loadData)
    {
        bool flgRet = true;
        SysData.ThisData.MakeVer = loadData;

        string[] dataSplit = loadData.Split(SEP_DOT);
        if (dataSplit.Length == COUNT_VER_CELL)
        {
            int val;
            foreach (string tmpStr in dataSplit)
            {
                if (int.TryParse(tmpStr, out val) == false)
                {
                    flgRet = false;
                    break;
                }
            }
        }
        else
        {
            flgRet = false;
        }

        return flgRet;
    }

    /// <summary>
    /// Requires exactly SysData.SysInfo.COUNT_ELEMENT integer fields. Only then are the first six
    /// values copied into ThisData; nothing is written when parsing fails.
    /// </summary>
    private bool CheckLoadSystem(string loadData)
    {
        bool flgRet = false;
        bool flagSucc = true;
        List<int> numList = new List<int>();

        string[] dataSplit = loadData.Split(SEP);
        if (dataSplit.Length == SysData.SysInfo.COUNT_ELEMENT)
        {
            int val;
            foreach (string tmpStr in dataSplit)
            {
                if (int.TryParse(tmpStr, out val) == false)
                {
                    flagSucc = false;
                    break;
                }
                else
                {
                    numList.Add(val);
                }
            }
        }
        else
        {
            flagSucc = false;
        }

        if (flagSucc)  //数字列読み込み成功してたら適用
        {
            int index = 0;
            SysData.ThisData.Laps = numList[index++];
            SysData.ThisData.Troubleshooter = numList[index++];
            SysData.ThisData.Difficulty = numList[index++];
            SysData.ThisData.FrontStage = numList[index++];
            SysData.ThisData.FrontArea = numList[index++];
            SysData.ThisData.NewStage = numList[index++];
            flgRet = true;
        }

        return flgRet;
    }

    /// <summary>
    /// Both rows must have SysData.SysInfo.COUNT_ELEMENT_CO_FL integer fields. The coin row fills
    /// COIN_STAGE_MAX entries through SetCoins, and the flag row fills COUNT_FLAGS_MAX entries of
    /// Flags, each reading from field 0 onward.
    /// </summary>
    private bool CheckLoadSystemCoFl(string loadData,bool flagCoin)
    {
        bool flgRet = false;
        bool flagSucc = true;
        List<int> numList = new List<int>();

        string[] dataSplit = loadData.Split(SEP);
        if (dataSplit.Length == SysData.SysInfo.COUNT_ELEMENT_CO_FL)
        {
            int val;
            foreach (string tmpStr in dataSplit)
            {
                if (int.TryParse(tmpStr, out val) == false)
                {
                    flagSucc = false;
                    break;
                }
                else
                {
                    numList.Add(val);
                }
            }
        }
        else
        {
            flagSucc = false;
        }

        if (flagSucc)  //数字列読み込み成功してたら適用
        {
            int index = 0;
            if (flagCoin)
            {
                for (int i = 0; i < SysData.COIN_STAGE_MAX; i++)
                {
                    SysData.ThisData.SetCoins(numList[index++], i);
                }
            }
            else
            {
                for (int i = 0; i < SysData.COUNT_FLAGS_MAX; i++)
                {
                    SysData.ThisData.Flags[i] = numList[index++];
                }
            }
            flgRet = true;
        }

        return flgRet;
    }

    /// <summary>
    /// The slot index comes from SysData.NumLoadFile, which LoadData sets, so a slot must be
    /// selected through LoadData before saving. The slot file is replaced, not appended.
    /// </summary>
    public void SaveData()
    {
        SysData.SetSAData();

        using (StreamWriter sw = new StreamWriter(GetDirPath() + BKSL + NAME_GAMEFILES[SysData.NumLoadFile], false, Encoding.UTF8))
        {
            sw.Write(SysData.GetCsvDataSc());
        }
    }

    /// <summary>
    /// Resets slot data without reading any file and marks loading as done, so FlagLoaded is also
    /// true for a fresh game.
    /// </summary>
    public void ClearData()
    {
        SysData.ClearData(false);
        FlagLoaded = true;
    }

    /// <summary>
    /// index must be 0 to COUNT_GAMEFILES - 1. The slot is copied over the single deletion file
    /// before being removed, so only the most recently deleted slot is kept. A missing slot file
    /// does nothing.
    /// </summary>
    public void DelDataFile(int index)
    {
        string pathCurr = GetDirPath() + BKSL + NAME_GAMEFILES[index];
        string pathDel = GetDirPath() + BKSL + NAME_DELFILE;

        if (File.Exists(pathCurr)) //指定セーブファイルが存在しているとき
        {
            File.Copy(pathCurr, pathDel, true);
            File.Delete(pathCurr);
        }
    }

    /// <summary>
    /// Chooses the folder by runtime. The macOS player uses persistentDataPath; the Windows player
    /// uses the folder above Application.dataPath; everything else, including the editor, uses
    /// Resources under dataPath. NAME_SAVEDIR is appended with no trailing slash, so callers add
    /// BKSL before a file name.
    /// </summary>
    public string GetDirPath()
    {
        string dataPath;
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            dataPath = Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            dataPath = Application.dataPath + "/../";
        }
        else
        {
            dataPath = Application.dataPath + "/Resources/";
        }
        return dataPath + NAME_SAVEDIR;
    }
}
