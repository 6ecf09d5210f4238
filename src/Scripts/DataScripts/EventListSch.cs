/*
 * Builds the other playable character's dialogue as a list of EventProc.EventInfo, indexed home,
 * stage 1, stage 2. It uses the same pattern: every AddAction is followed by a KeyInput control,
 * and line breaks come from World.RETURN. Actions with no speaker are narration. The others name
 * NameEObj.Non or NameEObj.Sch and a number. Each call returns a new list.
 */
using System.Collections.Generic;

/// <summary>しさちのイベントリスト</summary>
public static class EventListSch
{
    /// <summary>
    /// The scene order in eis is what callers index by, so the three eis.Add calls must stay in
    /// home, stage 1, stage 2 order.
    /// </summary>
    public static List<EventProc.EventInfo> GetEventData()
    {
        List<EventProc.EventInfo> eis = new List<EventProc.EventInfo>();
        EventProc.EventInfo ei;
        //HOMEのイベントセット--------------------------------------------------------------------
        ei = new EventProc.EventInfo();
        ei.AddAction("ここは、わるい夢のきょてんです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 1, "さち……　さち　……"+World.RETURN+"私の声が 聞こえますね…。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "略して　ほね");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 3, "どこを略したのですか！？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction("この人は管理人さん。"+World.RETURN+"わるいゆめを管理している、ふしぎな魔女です。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 0, "さちが来てくれるのを　待っていたの");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 0, "お昼休みが終わる前に、帰してください。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "ゆっくり寝ていってね。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 3, "……");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 2, "わるいゆめのようで安心しました。");
        ei.AddControl(EventProc.Controls.KeyInput);
        // The stage 1 scene ends after three actions and three waits. It has no line from
        // NameEObj.Non.
        eis.Add(ei);
        //ステージ01のイベントセット--------------------------------------------------------------
        ei = new EventProc.EventInfo();
        ei.AddAction("気がつくと、さちは再び"+World.RETURN+"１２番目にわるい夢の中にいました。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 0, "ここでは、さくをこえて逃げ出した羊を"+World.RETURN+"全てつかまえなければならないのです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 1, "さちはくわしいのです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        eis.Add(ei);
        //ステージ02のイベントセット--------------------------------------------------------------
        ei = new EventProc.EventInfo();
        ei.AddAction("ここは、ないとめあ牧場。"+World.RETURN+"集めた羊が帰るところです。");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "さちには　この牧場を　まもってもらいます"+World.RETURN+"がんばってね");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 0, "一体なにからまもるのですか？"+World.RETURN+"おおかみとか？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 0, "おおかみもだけど　今は　ＵＦＯをなんとかして"+World.RETURN+"ほしいの　めっちゃきてるの");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 3, "ええ！？　そうですね……"+World.RETURN+"連コイン禁止にする、とか？");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Non, 2, "さっき山で拾ってきた「超次元砲」をあげるから"+World.RETURN+"これで　やっつけてきてほしいの");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 3, "……");
        ei.AddControl(EventProc.Controls.KeyInput);
        ei.AddAction(NameEObj.Sch, 2, "わるいゆめのようで安心しました。");
        ei.AddControl(EventProc.Controls.KeyInput);
        // As with the other scenes, the last action is followed by a KeyInput wait, so the final
        // line stays up until a key is pressed.
        eis.Add(ei);
        return eis;
    }

    /// <summary>イベント番号</summary>
    public enum EnEvent
    {
        /// <summary>
        /// The values 0, 1 and 2 equal the positions at which GetEventData adds the home, stage 1
        /// and stage 2 scenes. StageProc.CheckAndSetStartEvent hands its stage index to
        /// GameProc.StartEvent.
        /// </summary>
        home = 0,
        stg01 = 1,
        stg02 = 2
    }
}
