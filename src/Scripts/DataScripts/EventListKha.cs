/*
 * Builds one playable character's dialogue as a list of EventProc.EventInfo, one per scene: the
 * home base, stage 1 and stage 2, in that order. Each scene is a chain of AddAction calls, and
 * each call is followed by a KeyInput control. Narration uses the text-only AddAction overload,
 * while spoken lines pass a speaker from NameEObj and a number. World.RETURN joins the parts of
 * lines that span more than one row. Every call builds a new list and new EventInfo objects, so a
 * caller can change what it gets without touching later results.
 */
using System.Collections.Generic;

/// <summary>キョーハのイベントリスト</summary>
public static class EventListKha
{
    /// <summary>
    /// A scene's position in the returned list is its only key. Reordering the eis.Add calls
    /// changes which scene each index holds.
    /// </summary>
    public static List<EventProc.EventInfo> GetEventData()
    {
        List<EventProc.EventInfo> eis = new List<EventProc.EventInfo>();
        EventProc.EventInfo ei;
        //ホームのイベントセット------------------------------------------------------------------
        ei = new EventProc.EventInfo();
        // Every action here is paired with a KeyInput control right after it, so the script waits
        // for a key after each line.
        ei.AddAction("ここは、わるい夢のきょてんです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 2, "ボス！　きょうはがまいりました。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "おかえりなさい　きょうはちゃん" + World.RETURN + "羊をあつめているようね");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 0, "今夜は逃げ出した羊の数、増えてました？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "まだお昼よ"+World.RETURN+"逃げた羊は増えてたの");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 0, "……牧場のさくを低くしたのは" + World.RETURN + "きょうはちゃんね");
        ei.AddControl(EventProc.Controls.KeyInput);
        // Two World.RETURN joins split this one action into three rows of text.
        ei.AddAction(NameEObj.Kha, 0, "はい。ひつじがさくをとびこえる時に、" + World.RETURN +
            "ケガしないようにしてあげました。" + World.RETURN + "しいくがかりなので！");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 3, "やさしさのせいなのね　羊も喜んでいると思うの");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 1, "ボスも喜んで！");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "つらい");
        ei.AddControl(EventProc.Controls.KeyInput);
        // The ei variable is reused, but a new EventInfo is created before each scene starts.
        // Without that, later AddAction calls would append to a scene that is already in eis.
        eis.Add(ei);
        //ステージ01のイベントセット--------------------------------------------------------------
        ei = new EventProc.EventInfo();
        ei.AddAction("そこは海のにおいがする明るいどうくつでした。" + World.RETURN +
            "１２番目にわるい夢の中にいました。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction("わたしはそこにわたしが立っているのを" + World.RETURN + "見つける。　夢の中のわたし。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 0, "羊をあつめないと。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction("１２番目にわるい夢はとてもみじかい。");
        ei.AddControl(EventProc.Controls.KeyInput);
        // This scene has four actions, each followed by a wait, so it is the shortest of the
        // three.
        eis.Add(ei);
        //ステージ02のイベントセット--------------------------------------------------------------
        ei = new EventProc.EventInfo();
        ei.AddAction("ここはないとめあ牧場。" + World.RETURN + "集めた羊が帰るところです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 3, "きょうはちゃん　大変です" + World.RETURN + "牧場がＵＦＯに侵略されています");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 1, "これはえんしゅうではない、って２回くりかえす" + World.RETURN + "やつですか！？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 0, "えんしゅうではないやつです" + World.RETURN + "くりかえします　えんしゅうではないやつです");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 1, "なので　きょうはちゃんには" + World.RETURN + "この「超次元砲」でたいじしてきてもらいます");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 0, "……超次元砲。完成していたのか。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 0, "知ってるの？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Kha, 0, "知らないぞい。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "つらい");
        ei.AddControl(EventProc.Controls.KeyInput);
        eis.Add(ei);
        return eis;
    }

    /// <summary>イベント番号</summary>
    public enum EnEvent
    {
        /// <summary>
        /// These values equal the list positions of the home and stage 1 scenes. The stage 2 scene
        /// sits at position 2 without a named value.
        /// </summary>
        home = 0,
        stg01 = 1
    }
}
