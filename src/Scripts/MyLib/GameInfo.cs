/// <summary>
/// Holds the game's global state in static properties: the current stage and area, the stage chosen
/// on a select screen, the game mode in State, player flags and the target that receives control.
/// The menu and event setters also pass a pause flag to World.SetPose, and the move-select setter
/// changes State and PlayerStop together. Switching the control target takes two steps.
/// ChangeControlTgt stores a Bef* value and restarts a 0.2-second timer, and Update counts that
/// timer down with Time.deltaTime, so it needs a per-frame call, before it calls SetControlTgt to
/// finish the switch. ClearStatics resets the stage, area, selection and mode fields in one call.
/// </summary>
public static class GameInfo {
  private static readonly float TIME_WAIT_CHANGE = 0.2f;

  public enum SNum {
    Home    = 0,
    Stage1  = 1,
    Stage2  = 2,
    Stage3  = 3,
    Stage4  = 4,
    Stage5  = 5,
    /// <summary>
    /// Ending is 999 rather than 6, so it stays outside the stage range and GetSNum has to map it
    /// explicitly.
    /// </summary>
    Ending  = 999
  }

  public enum States {
    Game,
    Menu,
    Event,
    Goal,
    Miss,
    HomeBack,
    AreaMove,
    MoveSelect
  }

  public enum StatesPL {
    Normal,
    Invincible,
    Down
  }

  public enum CTgt {
    Char,
    BefChar,
    FH,
    /// <summary>
    /// BefChar and BefFH are pending values held during the wait before Char or FH takes effect.
    /// </summary>
    BefFH
  }

  public static GameInfo.StatesPL StatePL { get; set; }
  public static GameInfo.SNum StageNum { get; private set; } = SNum.Stage1;
  /// <summary>
  /// Upper bound for stepping StageNumSfaSele: with Stage2 here, the Pls and Mns methods alternate
  /// only between Stage1 and Stage2.
  /// </summary>
  public static readonly SNum SNUM_MAX = SNum.Stage2;
  public static int AreaNum { get; private set; } = 0;
  public static GameInfo.SNum StageNumSfaSele { get; private set; } = SNum.Home;
  public static bool FlagSetFH { get; private set; } = false;
  public static bool FlagEmptyFH { get; private set; } = false;
  public static bool FlagInRimTopFH { get; private set; } = false;
  public static GameInfo.States State { get; private set; } = States.Game;
  public static bool PlayerStop { get; private set; } = false;
  public static bool FlagMoveSelect { get; private set; } = false;
  public static bool FlagTitleBack { get; set; } = false;
  public static bool FlagGroundOff { get; set; }
  public static GameInfo.CTgt ControlTgt { get; private set; } = CTgt.FH;
  public static bool FlagCoinGet { get; private set; }
  /// <summary>
  /// Derived, not stored: it becomes true as soon as SetGameClear or SetStageNum moves StageNum to
  /// Ending.
  /// </summary>
  public static bool FlagEnding { get { return StageNum == SNum.Ending; } }

  /// <summary>
  /// Starts at the full delay, so the early Update calls end in one SetControlTgt call, which
  /// leaves the initial FH unchanged.
  /// </summary>
  private static float timerWaitChange = TIME_WAIT_CHANGE;

  public static void Update() {
    // Counts down only while positive, so the switch fires once and the timer then stays idle
    // until ChangeControlTgt refills it; at 60 fps, 0.2 s takes about 12 frames.
    if ( 0.0f < timerWaitChange ) {
      timerWaitChange -= UnityEngine.Time.deltaTime;
      if ( timerWaitChange <= 0.0f ) {
        SetControlTgt();
      }
    }
  }

  // 何かあった時は、これに一括で値を入れていく
  public static void ClearStatics() {
    StageNum           = SNum.Stage1;
    AreaNum            = 0;
    StageNumSfaSele    = SNum.Home;
    State              = States.Game;
    PlayerStop         = false;
    FlagMoveSelect     = false;
  }

  public static void SetState( States _state ) {
    State = _state;
  }

  public static void SetStateMove( bool flag ) {
    if ( flag ) {
      State = States.AreaMove;
    } else {
      // Passing false only leaves AreaMove; any other state, such as Menu or Event, is kept.
      if ( State == States.AreaMove ) {
        State = States.Game;
      }
    }
  }

  public static void SetStateGoal() {
    State = States.Goal;
  }

  public static void SetStateMiss() {
    State = States.Miss;
  }

  public static void SetStateHomeBack() {
    State = States.HomeBack;
  }

  public static void SetPlayerStop( bool stop ) {
    PlayerStop = stop;
  }

  public static void SetFlagMoveSelect( bool flag ) {
    FlagMoveSelect = flag;
  }

  /// <summary>
  /// Opening passes true to World.SetPose, and closing always returns to Game, whatever State held
  /// in between.
  /// </summary>
  public static void SetStateMenu( bool flag ) {
    if ( flag ) {
      SetState( States.Menu );
      World.SetPose( true );
    } else {
      SetState( States.Game );
      World.SetPose( false );
    }
  }

  public static void SetStateMoveSelect( bool flag ) {
    if ( flag ) {
      SetState( States.MoveSelect );
      SetPlayerStop( true );
    } else {
      // Closing move select during an Event keeps both the Event state and PlayerStop as they are.
      if ( State != States.Event ) {
        SetState( States.Game );
        SetPlayerStop( false );
      }
    }
  }

  public static void SetStateEvent( bool flag ) {
    if ( flag ) {
      SetState( States.Event );
      World.SetPose( true );
    } else {
      SetState( States.Game );
      World.SetPose( false );
    }
  }

  /// <summary>
  /// The int overload goes through GetSNum, so an unknown number becomes Home.
  /// </summary>
  public static void SetStageNum( int num ) {
    SetStageNum( GetSNum( num ) );
  }

  public static void SetStageNum( SNum num ) {
    StageNum = num;
  }

  public static void SetAreaNum( int num ) {
    AreaNum = num;
  }

  public static void SetStageNumSfaSele( int num ) {
    SetStageNumSfaSele( GetSNum( num ) );
  }

  public static void SetStageNumSfaSele( SNum num ) {
    StageNumSfaSele = num;
  }

  public static void SetStageNumSfaSele() {
    SetStageNumSfaSele( SysData.ThisData.NewStage );
  }

  public static void SetStageNumSfaSelePls() {
    // Home and Ending are outside the cycle, so stepping does nothing there.
    if ( StageNumSfaSele == SNum.Home || StageNumSfaSele == SNum.Ending ) { return; }
    // Wraps at or above SNUM_MAX: Stage2 goes to Stage1, and so does Stage3.
    if ( StageNumSfaSele >= SNUM_MAX ) {
      StageNumSfaSele = SNum.Stage1;
    } else {
      StageNumSfaSele++;
    }
  }

  public static void SetStageNumSfaSeleMns() {
    if ( StageNumSfaSele == SNum.Home || StageNumSfaSele == SNum.Ending ) { return; }
    // Reverse wrap: Stage1 goes to SNUM_MAX (Stage2), while Stage3 would step down to Stage2.
    if ( StageNumSfaSele == SNum.Stage1 ) {
      StageNumSfaSele = SNUM_MAX;
    } else {
      StageNumSfaSele--;
    }
  }

  /// <summary>
  /// Maps only the declared values 0-5 and 999; any other value, such as 6 or -1, falls through to
  /// Home.
  /// </summary>
  public static SNum GetSNum( int num ) {
    SNum result = SNum.Home;
    if ( num == 0 ) {
      result = SNum.Home;
    } else if( num == 1 ) {
      result = SNum.Stage1;
    } else if( num == 2 ) {
      result = SNum.Stage2;
    } else if( num == 3 ) {
      result = SNum.Stage3;
    } else if( num == 4 ) {
      result = SNum.Stage4;
    } else if( num == 5 ) {
      result = SNum.Stage5;
    } else if( num == 999 ) {
      result = SNum.Ending;
    }
    return result;
  }

  /// <summary>
  /// Acts only from a settled target, so Char becomes BefFH and FH becomes BefChar, and calls made
  /// while a Bef* value is pending are ignored. Restarting the timer lets Update finish the swap
  /// after TIME_WAIT_CHANGE.
  /// </summary>
  public static void ChangeControlTgt() {
    if ( ControlTgt == CTgt.Char ) {
      ControlTgt      = CTgt.BefFH;
      timerWaitChange = TIME_WAIT_CHANGE;
    } else if ( ControlTgt == CTgt.FH ) {
      ControlTgt      = CTgt.BefChar;
      timerWaitChange = TIME_WAIT_CHANGE;
    }
  }

  /// <summary>
  /// Promotes a pending Bef* value to its final target; Char and FH stay as they are, so extra
  /// calls have no effect.
  /// </summary>
  public static void SetControlTgt() {
    if ( ControlTgt == CTgt.BefChar ) {
      ControlTgt = CTgt.Char;
    } else if ( ControlTgt == CTgt.BefFH ) {
      ControlTgt = CTgt.FH;
    }
  }

  public static void SetFlagSetFH( bool flag ) {
    FlagSetFH = flag;
  }

  public static void SetFlagEmptyFH( bool flag ) {
    FlagEmptyFH = flag;
  }

  public static void SetFlagInRimTopFH( bool flag ) {
    FlagInRimTopFH = flag;
  }

  public static void SetFlagCoinGet( bool flag ) {
    FlagCoinGet = flag;
  }

  /// <summary>
  /// Moving StageNum to Ending makes FlagEnding true, and the area is reset to 0.
  /// </summary>
  public static void SetGameClear() {
    StageNum = SNum.Ending;
    SetAreaNum( 0 );
  }
}
