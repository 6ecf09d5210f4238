/*
 * Describes one area: its kind, how its footholds appear, one background, lists of placed objects
 * and footholds, the controlled character's placement and where footholds begin. Builders fill it
 * through the overloaded Add and Set methods, which take any missing x or y from the GameObject's
 * current transform and default the asymmetry and left flags to false.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store area object information in a list
/// </summary>
public class AreaInfo
{
    public enum eKindArea { StartFH, StartChar, OnlyChar } //[エリア出現モノ用]FH・操作キャラ・キャラ
    /// <summary>
    /// Default foothold start; PosStartFH begins here, and SetPosStartFH keeps its z, and also its
    /// y in the float overload.
    /// </summary>
    public static readonly Vector3 POS_START_FH_DEF = new Vector3(0, 4, 0);
    public enum eAreaFHType { None, Single/*１枚張り*/, Loop/*ループ張り*/ }


    public class BackInfo
    {
        public GameObject Go { get; private set; }

        public BackInfo(GameObject _Go)
        {
            Go = _Go;
        }
    }

    /// <summary>
    /// One placed object: its GameObject plus position and two orientation flags, all fixed at
    /// construction.
    /// </summary>
    public class ObjInfo
    {
        public GameObject Go { get; private set; }
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public bool Asymmetry { get; private set; }
        public bool FlagLeft { get; private set; }


        public ObjInfo(GameObject _Go, float _PosX, float _PosY)
        {
            Init(_Go, _PosX, _PosY, false, false);
        }

        public ObjInfo(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
        {
            Init(_Go, _PosX, _PosY, _Asymmetry, _FlagLeft);
        }

        private void Init(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
        {
            this.Go = _Go;
            this.PosX = _PosX;
            this.PosY = _PosY;
            Asymmetry = _Asymmetry;
            FlagLeft = _FlagLeft;
        }
    }


    public eKindArea Kind { get; private set; }
    /// <summary>
    /// Only one background is kept; each AddListBack call replaces the earlier one.
    /// </summary>
    public BackInfo Backs { get; private set; }
    public List<ObjInfo> ListObj { get; private set; }
    public List<ObjInfo> ListFH { get; private set; }
    public ObjInfo CharInfo { get; private set; }

    public eAreaFHType FHType { get; private set; } //エリアのFH出現タイプ

    public Vector3 PosStartFH { get; private set; } = POS_START_FH_DEF; //足場開始位置



    //////////////////

    public AreaInfo(eKindArea _Kind, eAreaFHType _FHType)
    {
        Kind = _Kind;
        FHType = _FHType;
        ListObj = new List<ObjInfo>();
        ListFH = new List<ObjInfo>();
    }

    /// <summary>
    /// Empties both lists only; Backs, CharInfo, PosStartFH, Kind and FHType stay as they were.
    /// </summary>
    public void Clear()
    {
        ListObj.Clear();
        ListFH.Clear();
    }

    public void AddListBack(GameObject _Go)
    {
        Backs = new BackInfo(_Go);
    }

    public void AddListAreaObj(GameObject _Go)
    {
        // Missing coordinates are read from the transform at call time, so later moves of the
        // GameObject do not change the stored values.
        AddListAreaObj(_Go, _Go.transform.position.x, _Go.transform.position.y);
    }

    public void AddListAreaObj(GameObject _Go, float _PosX)
    {
        AddListAreaObj(_Go, _PosX, _Go.transform.position.y);
    }

    public void AddListAreaObj(GameObject _Go, float _PosX, float _PosY)
    {
        ListObj.Add(new ObjInfo(_Go, _PosX, _PosY, false, false));
    }

    public void AddListAreaObj(GameObject _Go, float _PosX, bool _Asymmetry, bool _FlagLeft)
    {
        AddListAreaObj(_Go, _PosX, _Go.transform.position.y, _Asymmetry, _FlagLeft);
    }

    public void AddListAreaObj(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
    {
        ListObj.Add(new ObjInfo(_Go, _PosX, _PosY, _Asymmetry, _FlagLeft));
    }

    public void AddListFH(GameObject _Go)
    {
        AddListFH(_Go, false, false);
    }

    public void AddListFH(GameObject _Go, bool _Asymmetry, bool _FlagLeft)
    {
        // Footholds are stored with position 0,0; only the GameObject and the flags are kept.
        ListFH.Add(new ObjInfo(_Go, 0, 0, _Asymmetry, _FlagLeft)); //FHは位置情報使用しない
    }

    public void SetPlayer(GameObject _Go, float _PosX, float _PosY)
    {
        SetPlayer(_Go, _PosX, _PosY, false, false);
    }

    public void SetPlayer(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry)
    {
        SetPlayer(_Go, _PosX, _PosY, _Asymmetry, false);
    }

    public void SetPlayer(GameObject _Go, float _PosX, bool _Asymmetry, bool _FlagLeft)
    {
        SetPlayer(_Go, _PosX, _Go.transform.position.y, _Asymmetry, _FlagLeft);
    }

    public void SetPlayer(GameObject _Go, float _PosX, float _PosY, bool _Asymmetry, bool _FlagLeft)
    {
        // Each SetPlayer call replaces the previous character entry.
        CharInfo = new ObjInfo(_Go, _PosX, _PosY, _Asymmetry, _FlagLeft);
    }

    public void SetPosStartFH(float posX)
    {
        // Only x changes; posX 3 gives (3, 4, 0) with the default.
        PosStartFH = new Vector3(posX, POS_START_FH_DEF.y, POS_START_FH_DEF.z);
    }
    public void SetPosStartFH(Vector2 pos)
    {
        // z still comes from the default, so pos (2, 1) gives (2, 1, 0).
        PosStartFH = new Vector3(pos.x, pos.y, POS_START_FH_DEF.z);
    }
}
