/// <summary>
/// Samples keyboard input on each Update and exposes it as per-frame snapshots: On* for the frame a
/// key goes down, Off* for the frame it comes up, Press* while it is held, and KeyLR as a -1/0/+1
/// horizontal axis. Each direction accepts its arrow key or a second binding from Option. Buttons
/// A-D also read their keys from Option, so a rebinding or SetKeyDefault takes effect on the next
/// Update. TimerNoKey counts the seconds without input and returns to zero whenever a tracked key
/// is active.
/// </summary>
public static class InfoKey {
  // 判定用定数
  public const float PLS_LEFT  = -1.0f;  // -1.0                 <= 負を含まない
  public const float PLS_RIGHT = +1.0f;  // +0.99999999999999999 <= 1を含まない
  public const float PLS_UP    = +1.0f;
  public const float PLS_DOWN  = -1.0f;
  public const float PLS_NONE  = 0.0f;
  private const float BORDER_STICK = 0.3f;  // 0.0f < val <= 1.0f

  public static float KeyLR    { get; private set; }
  public static bool  OnLeft   { get; private set; }
  public static bool  OnRight  { get; private set; }
  public static bool  OnUp     { get; private set; }
  public static bool  OnDown   { get; private set; }
  public static bool  OffUp    { get; private set; }
  public static bool  OffDown  { get; private set; }
  public static bool  PressUp  { get; private set; }
  public static bool  PressDown  { get; private set; }

  public static bool    OnEsc    { get; private set; }
  public static bool    OnReturn { get; private set; }
  public static bool    PressBtnA { get; private set; }
  public static bool    PressBtnB { get; private set; }
  public static bool    PressBtnC { get; private set; }
  public static bool    OnBtnA    { get; private set; }
  public static bool    OnBtnB    { get; private set; }
  public static bool    OnBtnC    { get; private set; }
  public static bool    OnBtnD    { get; private set; }
  public static bool    PressBtnD { get; private set; }
  public static float   TimerNoKey { get; private set; }

  /// <summary>
  /// Keys are read first so that CheckAnyKeyOn sees this frame's values; the timer adds deltaTime
  /// and is then zeroed if any key is active.
  /// </summary>
  public static void Update() {
    CheckDirectionKey();
    CheckButtonKey();
    TimerNoKey += UnityEngine.Time.deltaTime;
    if ( CheckAnyKeyOn() ) {
      TimerNoKey = 0.0f;
    }
  }

  public static void CheckDirectionKey() {
    // 方向キーのキーボードを見る
    OnUp    = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.UpArrow    ) || UnityEngine.Input.GetKeyDown( Option.Key2ndUp   );
    OnDown  = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.DownArrow  ) || UnityEngine.Input.GetKeyDown( Option.Key2ndDown );
    OnLeft  = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.LeftArrow  ) || UnityEngine.Input.GetKeyDown( Option.Key2ndLeft );
    OnRight = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.RightArrow ) || UnityEngine.Input.GetKeyDown( Option.Key2ndRight );

    OffUp   = UnityEngine.Input.GetKeyUp( UnityEngine.KeyCode.UpArrow   ) || UnityEngine.Input.GetKeyUp( Option.Key2ndUp   );
    OffDown = UnityEngine.Input.GetKeyUp( UnityEngine.KeyCode.DownArrow ) || UnityEngine.Input.GetKeyUp( Option.Key2ndDown );

    PressUp   = UnityEngine.Input.GetKey( UnityEngine.KeyCode.UpArrow   ) || UnityEngine.Input.GetKey( Option.Key2ndUp   );
    PressDown = UnityEngine.Input.GetKey( UnityEngine.KeyCode.DownArrow ) || UnityEngine.Input.GetKey( Option.Key2ndDown );

    // 左右キーのキーボードを見る
    KeyLR = 0.0f;
    // KeyLR is reset to 0 first so that a released key does not keep the previous frame's axis
    // value.
    if ( UnityEngine.Input.GetKey( UnityEngine.KeyCode.LeftArrow ) || UnityEngine.Input.GetKey( Option.Key2ndLeft ) ) {
      KeyLR = PLS_LEFT;
    }
    if ( UnityEngine.Input.GetKey( UnityEngine.KeyCode.RightArrow ) || UnityEngine.Input.GetKey( Option.Key2ndRight ) ) {
      // Holding left and right together cancels out: KeyLR is -1 from the left check and becomes
      // 0.
      if ( KeyLR == PLS_LEFT ) {
        KeyLR = 0.0f;
      } else {
        KeyLR = PLS_RIGHT;
      }
    }
  }

  public static void CheckButtonKey() {
    // Escape and Return are fixed keys and are not read from Option.
    OnEsc    = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.Escape );
    OnReturn = UnityEngine.Input.GetKeyDown( UnityEngine.KeyCode.Return );

    OnBtnA = UnityEngine.Input.GetKeyDown( Option.KeyBtnA );
    OnBtnB = UnityEngine.Input.GetKeyDown( Option.KeyBtnB );
    OnBtnC = UnityEngine.Input.GetKeyDown( Option.KeyBtnC );
    OnBtnD = UnityEngine.Input.GetKeyDown( Option.KeyBtnD );

    PressBtnA = UnityEngine.Input.GetKey( Option.KeyBtnA );
    PressBtnB = UnityEngine.Input.GetKey( Option.KeyBtnB );
    PressBtnC = UnityEngine.Input.GetKey( Option.KeyBtnC );
    PressBtnD = UnityEngine.Input.GetKey( Option.KeyBtnD );
  }

  /// <summary>
  /// Holding any button or direction keeps TimerNoKey at 0, while Return and the key releases OffUp
  /// and OffDown are not counted.
  /// </summary>
  private static bool CheckAnyKeyOn() {
    return ( OnEsc || OnBtnA || OnBtnB || OnBtnC || OnBtnD
             || PressBtnA || PressBtnB || PressBtnC || PressBtnD
             || OnUp || OnDown || OnLeft || OnRight || PressUp || PressDown
             || KeyLR != PLS_NONE );
  }

  /// <summary>
  /// Lets a caller restart the idle count without waiting for input.
  /// </summary>
  public static void ClearTimerNoKey() {
    TimerNoKey = 0.0f;
  }

  /// <summary>
  /// Overwrites any custom bindings stored in Option; the next CheckDirectionKey and CheckButtonKey
  /// calls read the new keys.
  /// </summary>
  public static void SetKeyDefault() {
    Option.KeyBtnA = UnityEngine.KeyCode.V;
    Option.KeyBtnB = UnityEngine.KeyCode.C;
    Option.KeyBtnC = UnityEngine.KeyCode.X;
    Option.KeyBtnD = UnityEngine.KeyCode.Z;

    Option.Key2ndUp    = UnityEngine.KeyCode.W;
    Option.Key2ndDown  = UnityEngine.KeyCode.S;
    Option.Key2ndLeft  = UnityEngine.KeyCode.A;
    Option.Key2ndRight = UnityEngine.KeyCode.D;
  }
}
