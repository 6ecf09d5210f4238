/// <summary>アニメーションパラメータの名前を集めたクラス</summary>
public static class AnmTrg
{
    /// <summary>
    /// Each value is the same text as its field name. The value, not the field name, has to match
    /// the parameter name in the animator, because animator parameters are looked up by exact
    /// string.
    /// </summary>
    public static readonly string LeftFlag = "LeftFlag";
    /// <summary>
    /// The suffixes Flag, Trigger and Int match the Trgtype categories Bool, no-condition trigger
    /// and Int. A name should be used with the animator call of that type.
    /// </summary>
    public static readonly string RunFlag = "RunFlag";

    public static readonly string AirFlag = "AirFlag";
    public static readonly string AirOffTrigger = "AirOffTrigger";

    public static readonly string OnFlag = "OnFlag";

    public static readonly string RTCFlag = "RTCFlag";
    public static readonly string TurnTrigger = "TurnTrigger";
    public static readonly string StpTrigger = "StpTrigger";
    public static readonly string AirTrigger = "AirTrigger";
    public static readonly string JmpSTTrigger = "JmpSTTrigger";
    public static readonly string JmpEDTrigger = "JmpEDTrigger";
    public static readonly string WJmpTrigger = "WJmpTrigger";
    public static readonly string AprTrigger = "AprTrigger";
    /// <summary>
    /// This and EvtInt are Int-typed parameters, unlike the triggers around them.
    /// </summary>
    public static readonly string AtkInt = "AtkInt";
    public static readonly string AtkTrigger = "AtkTrigger";
    public static readonly string DmgTrigger = "DmgTrigger";

    public static readonly string StepTrigger = "StepTrigger";
    public static readonly string EndTrigger = "EndTrigger";

    public static readonly string EvtInt = "EvtInt";
    public static readonly string EvtTrigger = "EvtTrigger";
    public static readonly string SitTrigger = "SitTrigger";

    public static readonly string BrkTrigger = "BrkTrigger";
    public static readonly string BrkFlag = "BrkFlag";
    public static readonly string OffFlag = "OffFlag";
    public static readonly string RstTrigger = "RstTrigger";

    public static readonly string NearFlag = "NearFlag";
    public static readonly string SelectFlag = "SelectFlag";
    public static readonly string YetFlag = "YetFlag";

    /// <summary>
    /// These are static readonly rather than const, so other assemblies read the value at run time
    /// instead of copying it in when they compile.
    /// </summary>
    public static readonly string ChangeTrigger = "ChangeTrigger";

    /// <summary>カメラが触ったかどうかのフラグ</summary>
    public static readonly string TouchTrigger = "TouchTrigger";

    /// <summary>ANYTriggerを指定するための分類</summary>
    public enum Trgtype
    {
        /// <summary>No condition（無条件</summary>
        Trigger,
        /// <summary>Bool</summary>
        Flag,
        /// <summary>Int</summary>
        Int
    }
}
