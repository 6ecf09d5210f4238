/*
 * Keeps Unity layer names as strings, each paired with a property that gives the layer index. The
 * index is resolved through LayerMask.NameToLayer on every read, so it follows the project's layer
 * settings. A name that is missing from those settings yields -1.
 */
using System;
using UnityEngine;

public static class NameLyr {
	public static readonly string StrDefault = "Default";
	public static readonly string StrUI = "UI";
	public static readonly string StrGround = "Ground";
	public static readonly string StrWall = "Wall";
	public static readonly string StrChar = "Char";
	public static readonly string StrFH = "FH";
	public static readonly string StrRim = "Rim";
	public static readonly string StrHitCharOnly = "HitCharOnly";
	public static readonly string StrEnemy = "Enemy";
	public static readonly string StrEffect = "Effect";
	public static readonly string StrPicture = "Picture";

	/// <summary>
	/// Each getter looks the name up again on every access. To test a layer against a mask, shift
	/// it first, as in 1 &lt;&lt; NameLyr.Char.
	/// </summary>
	public static int Default { get { return LayerMask.NameToLayer(StrDefault); } }
	public static int UI { get { return LayerMask.NameToLayer(StrUI); } }
	public static int Ground { get { return LayerMask.NameToLayer(StrGround); } }
	public static int Wall { get { return LayerMask.NameToLayer(StrWall); } }
	public static int Char { get { return LayerMask.NameToLayer(StrChar); } }
	public static int FH { get { return LayerMask.NameToLayer(StrFH); } }
	public static int Rim { get { return LayerMask.NameToLayer(StrRim); } }
	public static int HitCharOnly { get { return LayerMask.NameToLayer(StrHitCharOnly); } }
	public static int Enemy { get { return LayerMask.NameToLayer(StrEnemy); } }
	public static int Effect { get { return LayerMask.NameToLayer(StrEffect); } }
	public static int Picture { get { return LayerMask.NameToLayer(StrPicture); } }

	/// <summary>
	/// Holds the same text as StrUI but is a separate field, so editing one does not change the
	/// other.
	/// </summary>
	public static readonly string SR_UI = "UI";

}
