/*
 * Moves an orthographic camera between a centred default view and a zoomed view that follows the
 * player, easing both the size and the position over TIME_ZOOM_INOUT seconds. SetCmrMode starts a
 * change by setting zoomState, posOffsState and the two timers. Each frame Update applies
 * WorkSetZoom and WorkPosOffset with flagCmr true, which also moves each state on once its timer
 * reaches zero, then calls GameProc.WorkBacks and counts the timers down. The Pos and OrtSize
 * properties call the same methods with flagCmr false, so they report the values for this frame
 * without moving the camera or changing state. The player is found by tag only when first needed,
 * and its position is clamped to a fixed rectangle.
 */
using UnityEngine;

public class CmrCtrl : MonoBehaviour
{
	public static readonly float SIZE_DEFAULT = 3.6f;               // ズーム解除の大きさ
	public static readonly float SIZE_EVENT	= 1.8f;                 // ズームしている時の大きさ
	/// <summary>
	/// The size range the zoom eases across: 3.6 - 1.8 = 1.8.
	/// </summary>
	private static readonly float SIZE_C = SIZE_DEFAULT - SIZE_EVENT;
	private static readonly float TIME_ZOOM_INOUT = 0.2f;           // ズームイン・アウトにかかる時間
	/// <summary>
	/// Reciprocal of the duration, so timer * TIME_ZOOM_INOUT_C goes from 1 at the start of a
	/// change to 0 at its end.
	/// </summary>
	private static readonly float TIME_ZOOM_INOUT_C = 1 / TIME_ZOOM_INOUT;
	private static readonly float POS_CAMERA_Z = -10.0f;
	/// <summary>
	/// PosOffset is the whole move from the start position to FinOffsPos, the target; WorkPosOffset
	/// eases between them.
	/// </summary>
	private Vector2 PosOffset = Vector2.zero;
	private Vector2 FinOffsPos = Vector2.zero;

	private GameProc scGameProc;                // ゲームプロセス管理
	private GameObject goPlayer;				// プレイヤーの情報
	private Camera thisCamera;

	public enum CameraMode
	{
		Default,						// 通常
		PlayerZoom,
	}

	private enum ZoomState
	{
		None,
		Zoom,
		Approach,
		Leave,
	}

	private ZoomState zoomState;

	private enum PosOffsetState
	{
		Center,					// 中央に居る
		Char,					// キャラの位置に居る
		MoveCenter,				// 中央に移動
		MoveChar,				// キャラの位置に移動
	}

	private PosOffsetState posOffsState = PosOffsetState.Char;

	private float timerZoom;
	private float timerPosOffs;
	/// <summary>
	/// In PlayerZoom with no move running, this is the clamped player position; otherwise it is the
	/// eased or current camera position.
	/// </summary>
	public Vector2 Pos
	{
		get
		{
			if (CmrMode == CameraMode.PlayerZoom)
            {
				if (FlagPosOffset)
                {
					return WorkPosOffset(false);
				}
				else
                {
					return GetLockPLPos();
				}
			}
			else
            {
				return WorkPosOffset(false);
			}
		}
	}

	public float OrtSize
	{
		get
		{
			return WorkSetZoom(false);
		}
	}

	public CameraMode CmrMode
	{
		get;
		private set;
	}

	public bool FlagPosOffset
	{
		get;
		private set;
	}

	// Use this for initialization
	void Start ()
	{
		thisCamera = GetComponent<Camera>();

		// ゲーム管理
		scGameProc = GameObject.FindGameObjectWithTag(NameTag.GameController).GetComponent<GameProc>();

		FlagPosOffset = false;
		CmrMode = CameraMode.Default;
	}

	// Update is called once per frame
	void Update ()
	{
		// Zoom runs first so that LockPlayer has already moved the camera before WorkPosOffset
		// reads transform.position. Timers are decremented last, so the frame on which a timer
		// hits zero is handled on the next Update.
		WorkSetZoom(true);
		WorkPosOffset(true);
		scGameProc.WorkBacks();
		WorkTimer();
	}

    #region ズームイン・アウト
	/// <summary>
	/// With flagCmr false this only computes the size. It starts from the current size, so any
	/// state without a rule here keeps the size unchanged.
	/// </summary>
	private float WorkSetZoom(bool flagCmr)
    {
		// 引数：true	=	カメラに反映
		// 戻り値：ズームしている時の数値
		float RetSize = thisCamera.orthographicSize;

		if (CmrMode == CameraMode.Default)
        {
			if (zoomState == ZoomState.Leave)
            {
				if (timerZoom > 0.0f)
                {
					// Grows from 1.8 to 3.6 while leaving. With timerZoom 0.1, the result is 3.6 -
					// 1.8 * 0.5 = 2.7.
					RetSize = SIZE_DEFAULT - SIZE_C * (timerZoom * TIME_ZOOM_INOUT_C);
				}
				else
				{
					RetSize = SIZE_DEFAULT;
					if (flagCmr)
                    {
						timerZoom = 0.0f;
						zoomState = ZoomState.None;
					}
				}
            }
			else if (zoomState == ZoomState.None)
            {
				// 位置を揃える
				if (flagCmr) transform.position = new Vector3(0, 0, transform.position.z);
			}
		}
		else if (CmrMode == CameraMode.PlayerZoom)
        {
			if (FlagPosOffset == false)
            {
				// プレイヤー位置強制位置で固定
				if (flagCmr) LockPlayer();
			}

			if (zoomState == ZoomState.Approach)
            {
				if (timerZoom > 0.0f)
                {
					// Shrinks from 3.6 to 1.8 while approaching. With timerZoom 0.2, the result is
					// 1.8 + 1.8 * 1 = 3.6. With timerZoom 0, the else branch gives 1.8.
					RetSize = SIZE_EVENT + (SIZE_C * (timerZoom * TIME_ZOOM_INOUT_C) * +1.0f);
				}
				else
				{
					RetSize = SIZE_EVENT;
					if (flagCmr)
                    {
						timerZoom = 0.0f;
						zoomState = ZoomState.Zoom;
					}
				}
            }
        }

		if (flagCmr)
        {
			thisCamera.orthographicSize = RetSize;
		}

		return RetSize;
	}
	#endregion

	#region 位置補正
	/// <summary>
	/// In Center or Char the current position is returned unchanged. During a move, x =
	/// FinOffsPos.x - PosOffset.x * fraction. For example, moving from (2, 1) to the centre gives
	/// PosOffset (-2, -1); at fraction 0.5 the position is (1, 0.5).
	/// </summary>
	private Vector2 WorkPosOffset(bool flagCmr)
    {
		Vector2 Pos = new Vector2(transform.position.x, transform.position.y);

		if (posOffsState == PosOffsetState.MoveCenter ||
			posOffsState == PosOffsetState.MoveChar)
        {
			if (timerPosOffs > 0.0f)
			{
				float x = FinOffsPos.x + (-1 * (PosOffset.x * (timerPosOffs * TIME_ZOOM_INOUT_C) * 1.0f));
				float y = FinOffsPos.y + (-1 * (PosOffset.y * (timerPosOffs * TIME_ZOOM_INOUT_C) * 1.0f));
				Pos = new Vector3(x, y, POS_CAMERA_Z);
			}
			else
			{
				Pos = new Vector3(FinOffsPos.x, FinOffsPos.y, POS_CAMERA_Z);
				if (flagCmr)
				{
					if (posOffsState == PosOffsetState.MoveCenter)
                    {
						posOffsState = PosOffsetState.Center;
					}
                    else
                    {
						// Clearing FlagPosOffset hands the camera over to LockPlayer in
						// WorkSetZoom from the next frame.
						posOffsState = PosOffsetState.Char;
						FlagPosOffset = false;
					}
				}
			}
		}

		if (flagCmr) transform.position = new Vector3(Pos.x, Pos.y, POS_CAMERA_Z);

		return Pos;
	}
    #endregion

    /// <summary>
    /// Both timers stop at zero rather than going negative, because the Work methods test for &gt;
    /// 0 to detect a running change.
    /// </summary>
    private void WorkTimer()
    {
		// タイマー
		if (timerZoom > 0.0f)
        {
			timerZoom -= Time.deltaTime;
			if (timerZoom < 0.0f) timerZoom = 0.0f;
		}

		if (timerPosOffs > 0.0f)
		{
			timerPosOffs -= Time.deltaTime;
			if (timerPosOffs < 0.0f) timerPosOffs = 0.0f;
		}
	}

    // カメラのモードを変更する
    public void SetCmrMode(CameraMode mode)
    {
		// Requests made during Approach or Leave are dropped entirely, including the mode change.
		// Asking for PlayerZoom while already in Zoom only moves the camera again, without another
		// zoom-in.
		if (zoomState == ZoomState.None ||
			zoomState == ZoomState.Zoom)
        {
			if (mode == CameraMode.PlayerZoom)
            {
				if (zoomState == ZoomState.None)
				{
					// ズームイン
					zoomState = ZoomState.Approach;
					timerZoom = TIME_ZOOM_INOUT;
				}

				SetPosChar();
			}
            else if (mode == CameraMode.Default)
            {
				if (zoomState == ZoomState.Zoom)
                {
					// ズームアウト
					zoomState = ZoomState.Leave;
					timerZoom = TIME_ZOOM_INOUT;
				}

				SetPosCenter();
			}

			CmrMode = mode;
		}
	}
	
	#region 位置補正
    /// <summary>
    /// If the player cannot be found, the move still starts but keeps the FinOffsPos and PosOffset
    /// left from the previous move.
    /// </summary>
    private void SetPosChar()
    {
		FlagPosOffset = true;
		posOffsState = PosOffsetState.MoveChar;
		timerPosOffs = TIME_ZOOM_INOUT;

		// 情報取得
		if (goPlayer == null)
        {
			if (GetPlayerInfo() == false) return;
		}

		FinOffsPos = GetLockPLPos();

		PosOffset = new Vector2(FinOffsPos.x - transform.position.x, FinOffsPos.y - transform.position.y);
    }

	private void SetPosCenter()
    {
		FlagPosOffset = true;
		posOffsState = PosOffsetState.MoveCenter;
		timerPosOffs = TIME_ZOOM_INOUT;

		FinOffsPos = Vector2.zero;

		PosOffset = new Vector2(-transform.position.x, -transform.position.y);
    }
    #endregion

    // プレイヤー位置強制位置で固定
    private void LockPlayer()
    {
		if (goPlayer == null)
		{
			if (GetPlayerInfo() == false) return;
		}

		Vector2 LockPos = GetLockPLPos();

		transform.position = new Vector3(LockPos.x, LockPos.y, transform.position.z);
	}

	/// <summary>
	/// Without a player, it falls back to the camera's own position, so the camera stays still.
	/// </summary>
	private Vector2 GetLockPLPos()
    {
		if (goPlayer == null)
		{
			if (GetPlayerInfo() == false)
				return new Vector2(transform.position.x, transform.position.y);
		}

		float x = GetLockPLPosX();
		float y = GetLockPLPosY();

		return new Vector2(x, y);
	}

	/// <summary>
	/// Clamps x to [-3.1, 3.1]; a player at x = 5 gives 3.1.
	/// </summary>
	private float GetLockPLPosX()
    {
		if (goPlayer == null)
		{
			if (GetPlayerInfo() == false)
				return 0.0f;
		}

		Vector3 PL_Pos = goPlayer.transform.position;
		float RetX = PL_Pos.x;
		float LeftEndX = -3.1f;
		float RightEndX = +3.1f;

		if (PL_Pos.x < LeftEndX)
        {
			RetX = LeftEndX;
		}
		else if (PL_Pos.x > RightEndX)
		{
			RetX = RightEndX;
		}

		return RetX;
	}

	/// <summary>
	/// Clamps y to [-1.95, 1.95] in the same way.
	/// </summary>
	private float GetLockPLPosY()
	{
		if (goPlayer == null)
		{
			if (GetPlayerInfo() == false)
				return 0.0f;
		}

		Vector3 PL_Pos = goPlayer.transform.position;
		float RetY = PL_Pos.y;
		float BottomEndY = -1.95f;
		float TopEndY = +1.95f;

		if (PL_Pos.y < BottomEndY)
		{
			RetY = BottomEndY;
		}
		else if (PL_Pos.y > TopEndY)
		{
			RetY = TopEndY;
		}

		return RetY;
	}

	/// <summary>
	/// Returns true once the player is cached, and repeats the tag search on every call until it
	/// succeeds.
	/// </summary>
	private bool GetPlayerInfo()
	{
		bool flagRet = true;

		if (goPlayer == null)
		{
			goPlayer = GameObject.FindGameObjectWithTag(NameTag.Player);
			if (goPlayer == null)
			{
				flagRet = false;
			}
		}

		return flagRet;
	}
}
