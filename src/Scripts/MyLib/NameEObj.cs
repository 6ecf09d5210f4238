/*
 * Holds four fixed name strings that other code shares as constants.
 */
using UnityEngine;

public static class NameEObj {
	public static readonly string Narration = "Narration";
	public static readonly string Sch = "Sch";
	public static readonly string Kha = "Kha";
	public static readonly string Non = "Non";
}
