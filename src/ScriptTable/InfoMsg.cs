/*
 * Holds the text for signs, control-help panels, character notes and the ending screen as static
 * tables, with one MsgData entry per message. GetStageMsgList chooses a table from
 * GameInfo.StageNum; for Stage1 it also uses SysData.GetTroubleshooter. It returns a new list that
 * holds the same MsgData objects as the static table. Lines may contain the 【A】 to 【D】
 * placeholders. CheckChangeMsg and GetStrKey turn these into key names taken from the Option
 * settings.
 */
using System.Collections.Generic;

/// <summary>
/// Everything here is static and built once, when the class is first used. The tables are private
/// and only reach callers as copied lists from GetStageMsgList.
/// </summary>
public static class InfoMsg
{
    /* 位置種類 */
    public enum eMsgPos
    {
        /// <summary>
        /// The tables use left for control-help panels, which are all StartSet entries, and Right
        /// for sign and character text. GetEndingMsgLR treats every value other than left as the
        /// right-hand side.
        /// </summary>
        left = 0,
        Right,
    }

    /* 表示種類 */
    public enum eMsgType
    {
        /// <summary>
        /// OneShot is the value the three-argument MsgData constructor assigns, always with a Time
        /// of 0.
        /// </summary>
        OneShot = 0,
        /// <summary>
        /// In every table, StartSet entries are left-side entries with a Time of 0.
        /// </summary>
        StartSet,
        /// <summary>
        /// In every table, EveryTime entries are right-side entries with a positive Time, from 3 up
        /// to 15.
        /// </summary>
        EveryTime,
    }

    /// <summary>
    /// One message entry: its id within a stage, its lines of text, its side, its time and its
    /// display kind. All properties have private setters, so after construction only SetData can
    /// change them.
    /// </summary>
    public class MsgData
    {
        /// <summary>
        /// Holds a stage enum value cast to int. Ids only need to be unique within one list,
        /// because every stage's enum starts again at 0.
        /// </summary>
        public int Num { get; private set; }
        /// <summary>
        /// Each string is one line of the message. Lines can include 【A】 to 【D】 placeholders that
        /// CheckChangeMsg replaces.
        /// </summary>
        public List<string> Str { get; private set; }
        public eMsgPos Pos { get; private set; }
        public float Time { get; private set; }
        public eMsgType Type { get; private set; }

        //共通データ
        public MsgData(int _Num, List<string> _Str, eMsgPos _Pos)
        {
            // The short form gives Time 0 and OneShot. Three sign entries use it: Stage1 A0_Board
            // and A2_Board in both variants, and Stage2 A1_Board.
            this.SetData(_Num, _Str, _Pos, 0f, eMsgType.OneShot);
        }

        //共通データ
        public MsgData(int _Num, List<string> _Str, eMsgPos _Pos, float _Time, eMsgType _Type)
        {
            // The full form passes all five values straight through to SetData.
            this.SetData(_Num, _Str, _Pos, _Time, _Type);
        }

        /// <summary>
        /// SetData is public, and GetStageMsgList copies only the list, not the entries. Calling
        /// SetData on an entry a caller got back therefore changes the static table for every later
        /// call.
        /// </summary>
        public void SetData(int _Num, List<string> _Str, eMsgPos _Pos, float _Time, eMsgType _Type)
        {
            this.Num = _Num;
            // Copying the list means later edits to the caller's list do not reach this entry. A
            // null _Str makes the List constructor throw.
            this.Str = new List<string>(_Str);
            this.Pos = _Pos;
            this.Time = _Time;
            this.Type = _Type;
        }
    }

    /* ステージ０用 */
    public enum eMsgNameStg00 : int
    {
        /// <summary>
        /// The only message for the Home stage, served through listMsg00.
        /// </summary>
        A0_NonHm = 0,
    }

    /// <summary>
    /// Used when GameInfo.StageNum is Home.
    /// </summary>
    private static readonly List<MsgData> listMsg00 = new List<MsgData>() {
        new MsgData( (int)eMsgNameStg00.A0_NonHm, new List<string>{
            "わるいゆめの魔女",
            "のん",
            "",
            "おいしい魚を飼いたい",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),
    };

    /* ステージ１用 */
    public enum eMsgNameStg01 : int
    {
        /// <summary>
        /// The 22 members number from 0 in declaration order, and both Stage1 tables list their
        /// entries in this same order, so each entry's index equals its Num. Inserting a member
        /// anywhere but the end shifts every later value, and both tables need their entries moved
        /// to match.
        /// </summary>
        A0_Tutorial_CH = 0,     //キャラ操作
        A0_Tutorial_FH,         //足場操作
        A0_Board,               //看板

        A1_Tutorial_CH,
        A1_Tutorial_FH,
        A1_Board,

        A2_Tutorial_FH,
        A2_Tutorial_CH,
        A2_Board,

        A3_Tutorial_FH,
        A3_Tutorial_CH,
        A3_Board,

        /// <summary>
        /// This sits between the A3 and A4 groups so that its value stays in step with its position
        /// in both tables.
        /// </summary>
        A3_Kmr,                 //はぐれコウモリ

        A4_Tutorial_FH,
        A4_Board,

        A5_Board,

        A6_krifura,             //カリフラワー
        A6_bk_hsk,              //どうくつにすまう獣

        A7_Board,

        A8_Egt,                 //エスケープゴートちゃん

        /// <summary>
        /// The last member, so both Stage1 tables end with the A9_Board entry.
        /// </summary>
        A9_Mau,                 //まうまう
        A9_Board,
    }

    //ステージ１：看板用担当リスト
    private static readonly List<MsgData> listMsg01_sch = new List<MsgData>() {
        new MsgData( (int)eMsgNameStg01.A0_Tutorial_CH, new List<string>{
            "左右移動：←→",
            InfoChar.NAME_ACT_BTN_C_SCH + "：【B】",
            "\u3000\u3000\u3000\u3000：【C】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A0_Tutorial_FH, new List<string>{
            "操作切替：【A】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
		new MsgData( (int)eMsgNameStg01.A0_Board, new List<string>{
            "羊をつかまえよう",
        }, eMsgPos.Right),

        new MsgData( (int)eMsgNameStg01.A1_Tutorial_CH, new List<string>{
            InfoChar.NAME_ACT_BTN_C_SCH + "：【B】",
            "\u3000\u3000\u3000\u3000：【C】",
            "空中ジャンプ",
            "空中で\u3000：【B】",
            "\u3000\u3000\u3000\u3000：【C】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A1_Tutorial_FH, new List<string>{
            "操作切替：【A】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A1_Board, new List<string>{
            "落下注意",
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A2_Tutorial_FH, new List<string>{
            "左右移動：←→",
            "高速落下：↓",
            "右回転\u3000：【B】",
            "左回転\u3000：【C】",
            "操作切替：【A】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A2_Tutorial_CH, new List<string>{
            "操作切替：【A】",
            "メニュー：【D】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A2_Board, new List<string>{
            "足場を置いたら",
            "操作を切りかえよう",
            "",
            "メニューから",
            "やり直しもできるよ",
        }, eMsgPos.Right),

        new MsgData( (int)eMsgNameStg01.A3_Tutorial_FH, new List<string>{
            "左右移動：←→",
            "高速落下：↓",
            "右回転\u3000：【B】",
            "左回転\u3000：【C】",
            "操作切替：【A】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A3_Tutorial_CH, new List<string>{
            "操作切替：【A】",
            "メニュー：【D】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A3_Board, new List<string>{
            "足場は物にふれると",
            "コントロールを失うよ",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A3_Kmr, new List<string>{
            "はぐれコウモリ",
            "ないなったちゃん",
            "",
            "どうくつをあかるく",
            "していたら\u3000なかま",
            "ないなったちゃん",
            "",
            "なかよくしてあげてね"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A4_Tutorial_FH, new List<string>{
            "メニュー：【D】"
            }, eMsgPos.left, 0f, eMsgType.StartSet),
		new MsgData( (int)eMsgNameStg01.A4_Board, new List<string>{
            "足場が赤い点線まで",
            "つみあがると、次の",
            "足場が出なくなるよ",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A5_Board, new List<string>{
            "スイッチを押そう"
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A6_krifura, new List<string>{
            "カリフラワー！",
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A6_bk_hsk, new List<string>{
            "どうくつにすまう獣",
            "",
            "フライングまうまう",
            "ちゃん\u3000に注意！",
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A7_Board, new List<string>{
            "トゲにはさわらない",
            "ようにしよう"
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A8_Egt, new List<string>{
            "エスケープゴート",
            "ちゃん",
            "",
            "さわると\u3000おきさった",
            "運命の元へ飛ばされる",
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A9_Mau, new List<string>{
            "フライングまうまう",
            "ちゃん",
            "",
            "好物はオムライス！",
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A9_Board, new List<string>{
            "フライングまうまう",
            "ちゃんにとりこまれた",
            "羊を救出しよう",
            "",
            "ふみつけてダメージを",
            "与えられるよ"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),
    };

    //ステージ１：看板用担当リスト（女の子連動版）
    private static readonly List<MsgData> listMsg01_kha = new List<MsgData>() {
        new MsgData( (int)eMsgNameStg01.A0_Tutorial_CH, new List<string>{
            "左右移動：←→",
            InfoChar.NAME_ACT_BTN_B_KHA + "：【B】",
            InfoChar.NAME_ACT_BTN_C_KHA + "：【C】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A0_Tutorial_FH, new List<string>{
            "操作切替：【A】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
		new MsgData( (int)eMsgNameStg01.A0_Board, new List<string>{
            "羊をつかまえよう",
            "",
            "なげあみをあてても",
            "つかまえることが",
            "できるよ",
        }, eMsgPos.Right),

        new MsgData( (int)eMsgNameStg01.A1_Tutorial_CH, new List<string>{
            InfoChar.NAME_ACT_BTN_B_KHA + "：【B】",
            InfoChar.NAME_ACT_BTN_C_KHA + "：【C】",
            "なげあみ（上方向）",
            "↑ ＋ 【C】",
            "なげあみ（下方向）",
            "↓ ＋ 【C】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A1_Tutorial_FH, new List<string>{
            "操作切替：【A】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A1_Board, new List<string>{
            "落下注意"
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A2_Tutorial_FH, new List<string>{
            "左右移動：←→",
            "高速落下：↓",
            "右回転\u3000：【B】",
            "左回転\u3000：【C】",
            "操作切替：【A】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A2_Tutorial_CH, new List<string>{
            "操作切替：【A】",
            "メニュー：【D】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A2_Board, new List<string>{
            "足場を置いたら",
            "操作を切りかえよう",
            "",
            "メニューから",
            "やり直しもできるよ",
        }, eMsgPos.Right),

        new MsgData( (int)eMsgNameStg01.A3_Tutorial_FH, new List<string>{
            "左右移動：←→",
            "高速落下：↓",
            "右回転\u3000：【B】",
            "左回転\u3000：【C】",
            "操作切替：【A】",
            "メニュー：【D】"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A3_Tutorial_CH, new List<string>{
            "操作切替：【A】",
            "メニュー：【D】",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A3_Board, new List<string>{
            "足場は物にふれると",
            "コントロールを失うよ",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A3_Kmr, new List<string>{
            "はぐれコウモリ",
            "ないなったちゃん",
            "",
            "どうくつをあかるく",
            "していたら\u3000なかま",
            "ないなったちゃん",
            "",
            "なかよくしてあげてね"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A4_Tutorial_FH, new List<string>{
            "メニュー：【D】"
            }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg01.A4_Board, new List<string>{
            "足場が赤い点線まで",
            "つみあがると、次の",
            "足場が出なくなるよ",
        }, eMsgPos.Right, 9f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A5_Board, new List<string>{
            "スイッチを押そう"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A6_krifura, new List<string>{
            "カリフラワー！",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A6_bk_hsk, new List<string>{
            "どうくつにすまう獣",
            "",
            "フライングまうまう",
            "ちゃん\u3000に注意！",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A7_Board, new List<string>{
            "トゲにはさわらない",
            "ようにしよう"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A8_Egt, new List<string>{
            "エスケープゴート",
            "ちゃん",
            "",
            "さわると\u3000おきさった",
            "運命の元へ飛ばされる",
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A9_Mau, new List<string>{
            "フライングまうまう",
            "ちゃん",
            "",
            "好物はオムライス！",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg01.A9_Board, new List<string>{
            "フライングまうまう",
            "ちゃんにとりこまれた",
            "羊を救出しよう",
            "",
            "ふみつけてダメージを",
            "与えられるよ"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),
    };

    /* ステージ２用 */
    public enum eMsgNameStg02 : int
    {
        /// <summary>
        /// The 16 members are numbered from 0 and match the order of listMsg02, so an entry's index
        /// equals its Num. The same ordering rule as in the Stage1 enum applies here.
        /// </summary>
        A0_Tutorial_CFH = 0,     //超次元砲の操作
        A0_Bns,                 //牧場主さん
        A0_Ao,                  //悪魔のおねえさん

        A1_Tutorial_CFH,
        A1_Board,

        A2_Kmr,
        A2_Board,

        A3_Board,

        /// <summary>
        /// Declared after A3_Board, and its table entry also comes after the A3_Board sign.
        /// </summary>
        A3_Czh,                 //超次元砲

        A4_bk_hsk,               //四足獣

        A5_Board,

        A6_Board,
        /// <summary>
        /// Comes after A6_Board, matching the order in listMsg02.
        /// </summary>
        A6_krifura,             //カリフラワー

        A7_CBKuroge,            //牛　黒毛

        A8_Board,

        /// <summary>
        /// The last member; listMsg02 also ends with this entry.
        /// </summary>
        A9_Board,
    }

    //ステージ２看板用担当リスト
    private static readonly List<MsgData> listMsg02 = new List<MsgData>() {
        new MsgData( (int)eMsgNameStg02.A0_Tutorial_CFH, new List<string>{
            "超次元砲：↑"
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg02.A0_Bns, new List<string>{
            "牧場主さん",
            "",
            "今のおしごとをやめて",
            "牧場経営するのがゆめ",
            "",
            "だからゆめの中では",
            "牧場主さん"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),
		new MsgData( (int)eMsgNameStg02.A0_Ao, new List<string>{
            "悪魔のおねえさん",
            "",
            "どうぶつをかわいがる",
            "のが好き",
            "たべるのはもっと好き",
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A1_Tutorial_CFH, new List<string>{
            "超次元砲：↑",
        }, eMsgPos.left, 0f, eMsgType.StartSet),
        new MsgData( (int)eMsgNameStg02.A1_Board, new List<string>{
            "ＵＦＯから羊を",
            "取り戻そう",
        }, eMsgPos.Right),
        new MsgData( (int)eMsgNameStg02.A2_Kmr, new List<string>{
            "はぐれコウモリ",
            "ないなったちゃん",
            "",
            "ＵＦＯがこわくて",
            "帰れないなったちゃん",
        }, eMsgPos.Right, 12f, eMsgType.EveryTime),
        new MsgData( (int)eMsgNameStg02.A2_Board, new List<string>{
            "ＵＦＯ",
            "",
            "スペース確率機と",
            "呼ばれる侵略者の",
            "ドローン",
            "",
            "上部には乗れるけど",
            "下部は近づくと危険"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A3_Board, new List<string>{
            "カギをとってきて",
            "おりを開けよう"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),
        new MsgData( (int)eMsgNameStg02.A3_Czh, new List<string>{
            "超次元砲",
            "",
            "ＵＦＯに搭載されてる",
            "バリアでとけずに",
            "奥まで届いてよく効く",
            "超次元砲弾を放つよ",
            "",
            "尻から放つよ"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A4_bk_hsk, new List<string>{
            "ぎそうされし獣",
            "",
            "ネコミミおおかみ",
            "ちゃん\u3000に注意！",
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A5_Board, new List<string>{
            "四足もふもふちゃん",
            "置き場"
        }, eMsgPos.Right, 6f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A6_Board, new List<string>{
            "ドッグソウルちゃん",
            "",
            "とじこめられているが",
            "とじこめてもいるのだ",
            "",
            "休日は家にかえるのだ",
            "座敷牢はおちつくのだ"
        }, eMsgPos.Right, 15f, eMsgType.EveryTime),
        new MsgData( (int)eMsgNameStg02.A6_krifura, new List<string>{
            "野生のカリフラワー！"
        }, eMsgPos.Right, 3f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A7_CBKuroge, new List<string>{
            "キャトられビーフ",
            "黒毛ちゃん",
            "",
            "かわいくて\u3000つよくて",
            "店員さん無理ゲーです"
        }, eMsgPos.Right, 12f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A8_Board, new List<string>{
            "×ブロックはあらゆる",
            "攻撃を防いでくれるよ"
        }, eMsgPos.Right, 5f, eMsgType.EveryTime),

        new MsgData( (int)eMsgNameStg02.A9_Board, new List<string>{
            "スペース確率機母艦",
            "ナンカシカクイノ",
            "",
            "ＵＦＯたちのボス",
            "さわるとささるよ"
        }, eMsgPos.Right, 12f, eMsgType.EveryTime),
    };

    //看板用担当リストを取得
    public static List<MsgData> GetStageMsgList()
    {
        // Stays null when StageNum is none of Home, Stage1 or Stage2, so callers get null for any
        // other stage.
        List<MsgData> tmpData = null;
        // Each branch builds a new list of the same MsgData objects. Callers can add, remove or
        // reorder entries without touching the static table, but not change the entries
        // themselves.
        if (GameInfo.StageNum == GameInfo.SNum.Home)
            tmpData = new List<MsgData>(listMsg00);
        else if (GameInfo.StageNum == GameInfo.SNum.Stage1)
        {
            //操作者切替
            switch (SysData.GetTroubleshooter())
            {
                // Only kyoha changes the Stage1 table. sachi, sizuku, ringo and any value not
                // listed all get the sachi table.
                case Option.eTroubleshooter.sachi:
                    tmpData = new List<MsgData>(listMsg01_sch);
                    break;
                // The kyoha table keeps the same ids and order as the sachi table. It uses
                // separate B and C action names (NAME_ACT_BTN_B_KHA and _C_KHA) where sachi uses
                // one shared name. It also gives longer sign text for A0_Board and A1_Tutorial_CH,
                // and mostly longer times; for example A3_Kmr is 15 here against 6, and A5_Board
                // is 6 against 3.
                case Option.eTroubleshooter.kyoha:
                    tmpData = new List<MsgData>(listMsg01_kha);
                    break;
                // Listed separately but handled the same way as sachi.
                case Option.eTroubleshooter.sizuku:
                    tmpData = new List<MsgData>(listMsg01_sch);
                    break;
                // Handled the same way as sachi.
                case Option.eTroubleshooter.ringo:
                    tmpData = new List<MsgData>(listMsg01_sch);
                    break;
                default:
                    // Any troubleshooter value not named above falls back to the sachi table.
                    tmpData = new List<MsgData>(listMsg01_sch);
                    break;
            }
        }
        else if (GameInfo.StageNum == GameInfo.SNum.Stage2)
            tmpData = new List<MsgData>(listMsg02);

        // Returns the copy for the current stage, or null when the stage matched no branch.
        return tmpData;
    }



    //(A)(B)(C)(D)をキーに置き換える
    public static string CheckChangeMsg(string msg)
    {
        // GetStrKey runs once for each of the four placeholders on every call, even when the
        // message contains none of them. Each Replace swaps every occurrence of its placeholder.
        // For example, "操作切替：【A】" becomes "操作切替：" followed by the name Option.GetStrKeyNameMG
        // gives for KeyBtnA.
        return msg
            .Replace("【A】", GetStrKey("【A】"))
            .Replace("【B】", GetStrKey("【B】"))
            .Replace("【C】", GetStrKey("【C】"))
            .Replace("【D】", GetStrKey("【D】"));
    }

    //指定のキーに対応する文字を取得
    public static string GetStrKey(string keyWord)
    {
        // The empty default is what any keyword other than the four exact placeholders returns.
        string tmpStr = "";
        // The match is exact, so the key has to include the 【】 brackets. A bare "A" gets no key
        // name.
        if (keyWord == "【A】")
            tmpStr = Option.KeyBtnA.ToString();
        else if (keyWord == "【B】")
            tmpStr = Option.KeyBtnB.ToString();
        else if (keyWord == "【C】")
            tmpStr = Option.KeyBtnC.ToString();
        else if (keyWord == "【D】")
            tmpStr = Option.KeyBtnD.ToString();

        // GetStrKeyNameMG is only called when one of the four placeholders matched. Unknown
        // keywords go straight back as "".
        if (tmpStr != "")
            tmpStr = Option.GetStrKeyNameMG(tmpStr);

        // Returns the display name of the key bound to that button, or "" when the keyword is not
        // a placeholder.
        return tmpStr;
    }

    //終了画面用
    public static List<string> GetEndingMsgLR(eMsgPos posLR)
    {
        // Both branches replace this empty list, so the method never returns an empty list.
        List<string> tmpMsg = new List<string>();
        // The left side holds the prompt to go back to the title screen. Its 【A】 placeholder can
        // be turned into a key name with CheckChangeMsg.
        if (posLR == eMsgPos.left)
        {
            // The second line starts with four full-width spaces. These stand in for the width of
            // a label, so the key text sits under the colon position of other entries.
            tmpMsg = new List<string>(){
                "タイトル画面にもどる",
                "\u3000\u3000\u3000\u3000：【A】"
            };
        }
        else
        {
            // The "00" format pads a whole-number count to at least two digits. A count of 7
            // prints as "07", and 123 keeps all three digits as "123".
            string strCoinsS1 = SysData.GetNumCoins((int)GameInfo.SNum.Stage1).ToString("00");
            // Stage2 coins go through the same two-digit padding as Stage1.
            string strCoinsS2 = SysData.GetNumCoins((int)GameInfo.SNum.Stage2).ToString("00");
			// The coin lines are built when this method is called, so they show the counts SysData
			// holds at that moment.
			tmpMsg = new List<string>(){
				"今回はここまで",
                "",
                "＜獲得コイン＞",
                "Stage1：" + strCoinsS1,
                "Stage2：" + strCoinsS2
            };
        }
        // Returns a new list on every call, so callers can change it freely.
        return tmpMsg;
    }

    //ソファー用
    public static readonly List<string> MsgSfrL = new List<string>()
    {
        "ソファーにすわる",
        "\u3000\u3000\u3000\u3000：↑",
    };

    //ソファー用
    public static readonly List<string> MsgSfrR = new List<string>()
    {
        "ソファーにすわると",
        "ステージ移動できます",
    };

    //ソファーに座った時用
    public static readonly List<string> MsgSfrSitL = new List<string>()
    {
        "えらぶ\u3000：←→",
		"開始\u3000\u3000：【A】",
        "立ち上がる",
		"\u3000\u3000\u3000\u3000：【B】"
    };

    //ソファーに座った時用
    public static readonly List<string> MsgSfrSitR = new List<string>()
    {
        "ステージをえらんで",
        "開始できます"
    };
}
