/// <summary>
/// Returns the on-screen action labels for buttons C and B, picked by the value that
/// SysData.GetTroubleshooter() returns.
/// </summary>
public static class InfoChar {
  public static readonly string NAME_ACT_BTN_C_SCH = "ジャンプ";
  public static readonly string NAME_ACT_BTN_B_SCH = "ジャンプ";
  public static readonly string NAME_ACT_BTN_C_KHA = "なげあみ";
  public static readonly string NAME_ACT_BTN_B_KHA = "ジャンプ";

  public static string GetNameActBtnC() {
    string result;

    // Only kyoha gets a different C label; the other named members share one label, and any
    // unlisted value yields "?".
    switch ( SysData.GetTroubleshooter() ) {
      case Option.eTroubleshooter.sachi:
        result = NAME_ACT_BTN_C_SCH;
        break;
      case Option.eTroubleshooter.kyoha:
        result = NAME_ACT_BTN_C_KHA;
        break;
      case Option.eTroubleshooter.sizuku:
        result = "ジャンプ";
        break;
      case Option.eTroubleshooter.ringo:
        result = "ジャンプ";
        break;
      default:
        result = "?";
        break;
    }
    return result;
  }

  public static string GetNameActBtnB() {
    string result;

    // All four named members share the same B label; any unlisted value yields "?".
    switch ( SysData.GetTroubleshooter() ) {
      case Option.eTroubleshooter.sachi:
        result = NAME_ACT_BTN_B_SCH;
        break;
      case Option.eTroubleshooter.kyoha:
        result = NAME_ACT_BTN_B_KHA;
        break;
      case Option.eTroubleshooter.sizuku:
        result = "ジャンプ";
        break;
      case Option.eTroubleshooter.ringo:
        result = "ジャンプ";
        break;
      default:
        result = "?";
        break;
    }
    return result;
  }
}
