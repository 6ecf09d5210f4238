/// <summary>
/// Collects tag strings for comparison against GameObject tags. Each value must match a tag defined
/// in the Unity project exactly, including case, or the comparisons never succeed.
/// </summary>
public static class NameTag {
	public static readonly string Untagged = "Untagged";
	public static readonly string MainCamera = "MainCamera";
	public static readonly string Player = "Player";
	public static readonly string GameController = "GameController";
	public static readonly string step = "step"; //迷路　通過通路・幅道
	public static readonly string goal = "goal";
	public static readonly string rim = "rim";
	public static readonly string switchGim = "switchGim";
	public static readonly string FH = "FH";
	public static readonly string stepMove = "stepMove";
	public static readonly string mob = "mob";
	public static readonly string stepPass = "stepPass";
	public static readonly string PLEX = "PLEX"; //泳ぎ
	public static readonly string Efc = "Efc";
	public static readonly string hitJump = "hitJump";
	public static readonly string Enemy = "Enemy";
	public static readonly string Wall = "Wall";
}
