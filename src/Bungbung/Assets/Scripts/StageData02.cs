/*
 * Builds a ten-area stage as a list of AreaInfo objects, one per area, from the GameObject
 * references held in the public fields. StageDataBase.InitStage looks up the StageProc component
 * and then calls the InitArea override here. InitArea stores the character object, sets
 * ThisStageNum to 0 and appends each GetAreaInfoNN result in order from 00 to 09, so an area's
 * index in AreaDataList equals its number. Each builder creates an AreaInfo from an area kind and
 * a floating-platform type, adds one background, and places foreground objects with optional x, y
 * coordinates and flags. It then queues floating platforms where the area uses them and ends by
 * placing the stored character. The same field is often placed several times at different
 * coordinates.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステージの定義
/// マルチエリアステージの仕組み参照
/// </summary>
public class StageData02 : StageDataBase
{
    /// <summary>
    /// Equals the number of builders InitArea adds, GetAreaInfo00 through GetAreaInfo09.
    /// </summary>
    public static readonly int CountArea = 10;

    /// <summary>
    /// Starts empty and is filled only by InitArea, in area order, so index n holds the AreaInfo
    /// built by GetAreaInfo0n.
    /// </summary>
    public List<AreaInfo> AreaDataList = new List<AreaInfo>();
    /// <summary>
    /// Backgrounds by area: back02_01 for areas 00–04, back02_02 for 05–06, back02_10 for 07–08,
    /// back02_11 for 09.
    /// </summary>
    public GameObject back02_01;
    public GameObject back02_02;
    public GameObject back02_10;
    public GameObject back02_11;
    public GameObject bkKOKOMADE;
    public GameObject bkKanban01;
    public GameObject bkTree01;
    public GameObject bkTree02;
    public GameObject bkTree03;
    public GameObject bkKoya01;
    public GameObject bkKoya02;
    public GameObject bkUfo01;
    public GameObject bk_hsk02;
    public GameObject TreeStep01;

    public GameObject objKbk01;

    public GameObject bGnd;

    public GameObject blk01_X;

    public GameObject blk01_keys01;

    public GameObject blk01_keys02;

    public GameObject OriSw02;

    public GameObject OriSw03;

    public GameObject OriSw04;

    public GameObject karihura01;

    public GameObject bln01_R;

    public GameObject bln01_G;
    public GameObject bln01_B;

    public GameObject oriK;

    public GameObject key01;

    public GameObject okm01;

    public GameObject ufo01;

    public GameObject ufo02;

    public GameObject ufo03;

    public GameObject ufo04;

    public GameObject ufo05;

    public GameObject ufo06;

    public GameObject ufoBB;

    public GameObject kbk01;

    public GameObject tgFh01;

    public GameObject fhArpc;

    public GameObject fhUsi01;

    public GameObject coin01;

    public GameObject coin01EZ;

    public GameObject goal01;

    public GameObject goal02;

    public GameObject goal01g;

    public GameObject obj_board02;

    public GameObject obj_msgObjIV;

    public GameObject bns01;
    public GameObject ao01;

    public GameObject kmr01;

    public GameObject czh02;

    public GameObject fhUsi02;

    public GameObject czh01;
    /// <summary>
    /// Character passed to InitArea; every builder hands it to SetPlayer, so it has to be set
    /// before any builder runs.
    /// </summary>
    private GameObject char_go;

    /// <summary>
    /// シーン初期化時に最初のdoneCT位置と
    /// characterの初期化を実装
    /// </summary>
    protected override void InitArea(GameObject goChar)
    {
        // Must come before the builder calls below, because each of them reads char_go when it
        // places the player.
        char_go = goChar;
        ThisStageNum = 0;

        // The order of these ten calls fixes each area's index in AreaDataList.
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

    private AreaInfo GetAreaInfo00()
    {
        // Area 00 uses OnlyChar with no floating-platform type and queues no platforms; bln01_R
        // and bln01_G are each placed twice, at different coordinates.
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
        // 背景
        areaInfo.AddListBack(back02_01);
        // フォアグラウンド
        areaInfo.AddListAreaObj(bkKoya02);

        // The integer 1 converts implicitly to the float x coordinate, giving (1, -2.55).
        areaInfo.AddListAreaObj(objKbk01, 1, -2.55f);

        areaInfo.AddListAreaObj(obj_msgObjIV, -4.5f, -2.55f);
        areaInfo.AddListAreaObj(bns01, -2.5f, -2.40f);
        areaInfo.AddListAreaObj(ao01, 4f, -2.5f);
        areaInfo.AddListAreaObj(bln01_R, -5f, -1f);
        areaInfo.AddListAreaObj(bln01_G, -3.5f, 2.5f);
        areaInfo.AddListAreaObj(bln01_B, -1.2f, 1);
        areaInfo.AddListAreaObj(bln01_R, 2f, -0.5f);
        areaInfo.AddListAreaObj(bln01_G, 4f, 1.5f);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 0f, 0.8f);

        areaInfo.AddListAreaObj(goal01, 5.3f, -2.8f);
        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -4.5f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo01()
    {
        // StartFH with Single, but without the SetPosStartFH call that areas 02 and 03 make; three
        // platforms are queued: kbk01, kbk01, fhUsi01.
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
        // 背景
        areaInfo.AddListBack(back02_01);
        // フォアグラウンド
        areaInfo.AddListAreaObj(bkTree01);
        areaInfo.AddListAreaObj(bkUfo01);
        areaInfo.AddListAreaObj(obj_msgObjIV, -4.5f, -2.55f);
        areaInfo.AddListAreaObj(obj_board02, -4.5f, -2.5f);
        areaInfo.AddListAreaObj(ufo02, 3f, -1.2f);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 1.9f, 1.7f);
        // フローティング足場
        areaInfo.AddListFH(kbk01);
        // The second call with kbk01 queues a second, separate entry for the same field.
        areaInfo.AddListFH(kbk01);
        areaInfo.AddListFH(fhUsi01);
        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -4.5f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo02()
    {
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
        // Only areas 02 and 03 call this, with -2.75 here and -2 in area 03.
        areaInfo.SetPosStartFH(-2.75f);
        // 背景
        areaInfo.AddListBack(back02_01);
        // フォアグラウンド
        areaInfo.AddListAreaObj(obj_board02, -4.5f, -2.5f);
        areaInfo.AddListAreaObj(ufo02, 0f, 2.5f);
        // Three ufo01 in a row at y 0.5 with x at -2, 0 and 2, below ufo02 at (0, 2.5).
        areaInfo.AddListAreaObj(ufo01, -2f, 0.5f);
        areaInfo.AddListAreaObj(ufo01, 0f, 0.5f);
        areaInfo.AddListAreaObj(ufo01, 2f, 0.5f);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(kmr01, 4.2f, -2.5f);
        areaInfo.AddListAreaObj(coin01, -5f, 1);
        // フローティング足場
        for (var i = 0; i < 3; i++)
        {
            // The loop runs three times and alternates the two fields, giving six queued entries:
            // fhUsi01, fhArpc, fhUsi01, fhArpc, fhUsi01, fhArpc.
            areaInfo.AddListFH(fhUsi01);
            areaInfo.AddListFH(fhArpc);
        }

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -4.5f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo03()
    {
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
        areaInfo.SetPosStartFH(-2f);
        // 背景
        areaInfo.AddListBack(back02_01);
        // フォアグラウンド
        areaInfo.AddListAreaObj(TreeStep01);
        areaInfo.AddListAreaObj(obj_board02, -3, -2.5f);
        areaInfo.AddListAreaObj(key01, 4.5f, 1.2f);
        areaInfo.AddListAreaObj(oriK, -4.5f, -2.7f);
        // The only four-argument placement in this area, passing the flags false and true.
        areaInfo.AddListAreaObj(czh02, 2, -2.36f, false, true);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 3.3f, 0.55f);
        areaInfo.AddListAreaObj(goal01, -4.5f, -2.8f);
        // フローティング足場
        for (var i = 0; i < 6; i++) areaInfo.AddListFH(tgFh01);
        areaInfo.AddListFH(kbk01);

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -3, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo04()
    {
        // OnlyChar with no platforms; okm01 is placed twice and differs only in x (2.5 and 4.5)
        // and in the last flag (false, then true).
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
        // 背景
        areaInfo.AddListBack(back02_01);
        // フォアグラウンド
        areaInfo.AddListAreaObj(bkTree02);
        areaInfo.AddListAreaObj(bkTree03);
        areaInfo.AddListAreaObj(bk_hsk02);
        areaInfo.AddListAreaObj(blk01_X, -5.75f, -2.85f);
        areaInfo.AddListAreaObj(blk01_keys01, -4.5f, -2.35f);
        areaInfo.AddListAreaObj(okm01, 2.5f, -2.5f, false, false);
        areaInfo.AddListAreaObj(key01, 3.5f, -1.5f);
        areaInfo.AddListAreaObj(okm01, 4.5f, -2.5f, false, true);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, -3, 1);
        areaInfo.AddListAreaObj(goal01, -4.45f, -2.8f);
        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -2.5f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo05()
    {
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.Single);
        // 背景
        areaInfo.AddListBack(back02_02);
        // フォアグラウンド
        areaInfo.AddListAreaObj(bkKoya01);
        areaInfo.AddListAreaObj(obj_board02, -4, -2.5f);
        // Each pass adds one block to each of two columns at x -2 and x 2. With i from 0 to 4 the
        // y values are -2.85, -2.35, -1.85, -1.35 and -0.85, giving two columns of five blocks.
        for (var i = 0; i < 5; i++)
        {
            areaInfo.AddListAreaObj(blk01_X, -2, -2.85f + i * 0.5f);
            areaInfo.AddListAreaObj(blk01_X, 2, -2.85f + i * 0.5f);
        }

        // A row of four blocks at y -0.35 with x at 0, 0.5, 1 and 1.5.
        for (var i = 0; i < 4; i++) areaInfo.AddListAreaObj(blk01_X, 0 + i * 0.5f, -0.35f);
        // -0.35 - 0.5 puts this block at (-1.5, -0.85); the next line's -0.35 - 1 puts one at
        // (2.5, -1.35).
        areaInfo.AddListAreaObj(blk01_X, -1.5f, -0.35f - 0.5f);
        areaInfo.AddListAreaObj(blk01_X, 2.5f, -0.35f - 1);
        areaInfo.AddListAreaObj(blk01_keys02, -0.75f, -0.6f);
        areaInfo.AddListAreaObj(OriSw02);
        areaInfo.AddListAreaObj(key01, -4.3f, 3.3f);
        areaInfo.AddListAreaObj(okm01, 5f, -2.5f, false, true);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 5.5f, -2.5f);
        areaInfo.AddListAreaObj(goal01, 1.25f, -2.8f);
        // フローティング足場
        areaInfo.AddListFH(fhArpc);
        areaInfo.AddListFH(fhUsi01);
        areaInfo.AddListFH(fhUsi01);


        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -4.5f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo06()
    {
        // OnlyChar with no platforms; the player is placed with the two extra flags both true, the
        // only SetPlayer call that passes them.
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.OnlyChar, AreaInfo.eAreaFHType.None);
        // 背景
        areaInfo.AddListBack(back02_02);
        // フォアグラウンド
        areaInfo.AddListAreaObj(obj_board02, 0, -0.6f);
        // Two columns of three blocks at x -1.5 and 1.5, with y at -2.85, -2.35 and -1.85.
        for (var i = 0; i < 3; i++)
        {
            areaInfo.AddListAreaObj(blk01_X, -1.5f, -2.85f + i * 0.5f);
            areaInfo.AddListAreaObj(blk01_X, 1.5f, -2.85f + i * 0.5f);
        }

        // Five blocks at y -1.35 (-0.35 - 1) with x from -1 to 1 in steps of 0.5, lying between
        // the two columns.
        for (var i = 0; i < 5; i++) areaInfo.AddListAreaObj(blk01_X, -1f + i * 0.5f, -0.35f - 1);
        areaInfo.AddListAreaObj(blk01_X, -2f, -2.35f);
        areaInfo.AddListAreaObj(blk01_X, 2f, -2.35f);
        areaInfo.AddListAreaObj(OriSw03);
        areaInfo.AddListAreaObj(OriSw04);
        areaInfo.AddListAreaObj(okm01, 0f, -2.5f, false, false);
        areaInfo.AddListAreaObj(karihura01, 4.5f, -2.8f);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 0f, 3.1f);
        areaInfo.AddListAreaObj(goal01, -4.5f, -2.8f);

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, 3, -2.55f, true, true);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo07()
    {
        // StartFH with type None and no AddListFH calls; fhUsi02 is placed as an ordinary area
        // object instead.
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.None);
        // 背景
        areaInfo.AddListBack(back02_10);
        // フォアグラウンド
        areaInfo.AddListAreaObj(objKbk01, 4.5f, -2.55f);
        // Seven ufo03 at y 1.5 with x = -3 + i, so from -3 to 3 in steps of 1.
        for (var i = 0; i < 7; i++) areaInfo.AddListAreaObj(ufo03, -3f + 1f * i, 1.5f);

        areaInfo.AddListAreaObj(fhUsi02);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 4.5f, -1.5f);

        // ゴール
        areaInfo.AddListAreaObj(goal02, -4.5f, 2.7f);

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -5, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo08()
    {
        // Three rows of seven UFOs at y 2.2, 1.6 and 1, each with x from -3 to 3, above three
        // pairs of blocks and under goal01g at (0, 2.7).
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.None);
        // 背景
        areaInfo.AddListBack(back02_10);
        // フォアグラウンド
        areaInfo.AddListAreaObj(bkKanban01);
        areaInfo.AddListAreaObj(obj_board02, 2f, -2.5f);
        // Top row: ufo06 at x -3 and 0, with ufo05 at every other x.
        areaInfo.AddListAreaObj(ufo06, -3, 2.2f);
        areaInfo.AddListAreaObj(ufo05, -2, 2.2f);
        areaInfo.AddListAreaObj(ufo05, -1, 2.2f);
        areaInfo.AddListAreaObj(ufo06, 0, 2.2f);
        areaInfo.AddListAreaObj(ufo05, 1, 2.2f);
        areaInfo.AddListAreaObj(ufo05, 2, 2.2f);
        areaInfo.AddListAreaObj(ufo05, 3, 2.2f);
        // Middle row: seven ufo04, at x = -3 + i.
        for (var i = 0; i < 7; i++) areaInfo.AddListAreaObj(ufo04, -3 + 1f * i, 1.6f);

        // Bottom row: ufo05 at x -3, 0 and 3, with ufo01 between them.
        areaInfo.AddListAreaObj(ufo05, -3, 1);
        areaInfo.AddListAreaObj(ufo01, -2, 1);
        areaInfo.AddListAreaObj(ufo01, -1, 1);
        areaInfo.AddListAreaObj(ufo05, 0, 1);
        areaInfo.AddListAreaObj(ufo01, 1, 1);
        areaInfo.AddListAreaObj(ufo01, 2, 1);
        areaInfo.AddListAreaObj(ufo05, 3, 1);
        // Three pairs of blocks at y -1.9, each pair 0.5 apart and centred on x -4, 0 and 4.
        areaInfo.AddListAreaObj(blk01_X, -4.25f, -1.9f);
        areaInfo.AddListAreaObj(blk01_X, -3.75f, -1.9f);
        areaInfo.AddListAreaObj(blk01_X, -0.25f, -1.9f);
        areaInfo.AddListAreaObj(blk01_X, 0.25f, -1.9f);
        areaInfo.AddListAreaObj(blk01_X, 3.75f, -1.9f);
        areaInfo.AddListAreaObj(blk01_X, 4.25f, -1.9f);
        areaInfo.AddListAreaObj(czh01);
        // The only area that places coin01EZ instead of coin01.
        areaInfo.AddListAreaObj(coin01EZ, 2f, -2.5f);

        // ゴール
        areaInfo.AddListAreaObj(goal01g, 0f, 2.7f);

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, 0f, -2.55f);
        return areaInfo;
    }

    private AreaInfo GetAreaInfo09()
    {
        // Uses StartFH with type None and no queued platforms; the player starts at (-5.5, -0.1),
        // the only start whose y is not -2.55, near the top of the left staircase.
        var areaInfo = new AreaInfo(AreaInfo.eKindArea.StartFH, AreaInfo.eAreaFHType.None);
        areaInfo.AddListBack(back02_11); // 背景
        // フォアグラウンド
        areaInfo.AddListAreaObj(obj_board02, -5.9f, 0.25f);

        // Left staircase: y drops by 0.5 at each block from -0.5 to -3, while x moves right from
        // -6.1 in steps of 0.5 for the first three blocks and 0.25 for the last three, ending at
        // -4.35.
        areaInfo.AddListAreaObj(blk01_X, -6.1f, -0.5f);
        areaInfo.AddListAreaObj(blk01_X, -5.6f, -1f);
        areaInfo.AddListAreaObj(blk01_X, -5.1f, -1.5f);
        areaInfo.AddListAreaObj(blk01_X, -4.85f, -2f);
        areaInfo.AddListAreaObj(blk01_X, -4.6f, -2.5f);
        areaInfo.AddListAreaObj(blk01_X, -4.35f, -3f);

        // Mirror of the left staircase, with the same y values and each x negated.
        areaInfo.AddListAreaObj(blk01_X, 6.1f, -0.5f);
        areaInfo.AddListAreaObj(blk01_X, 5.6f, -1f);
        areaInfo.AddListAreaObj(blk01_X, 5.1f, -1.5f);
        areaInfo.AddListAreaObj(blk01_X, 4.85f, -2f);
        areaInfo.AddListAreaObj(blk01_X, 4.6f, -2.5f);
        areaInfo.AddListAreaObj(blk01_X, 4.35f, -3f);

        areaInfo.AddListAreaObj(ufoBB);
        areaInfo.AddListAreaObj(czh01);
        areaInfo.AddListAreaObj(coin01, 3.5f, -3.3f);

        // プレーヤーの初期位置
        areaInfo.SetPlayer(char_go, -5.5f, -0.1f);
        return areaInfo;
    }

    /// <summary>
    /// エリア位置変更したとき等
    /// ステージ状態更新することが必要なときに使用（今は未使用）
    /// </summary>
    /// <param name="area">Area.</param>
    public void UpdateAreaInfo(int area)
    {
    }

    public void UpdateAreaInfoAll()
    {
    }
}
