/*
 * Sends objects to Unity's Debug.Log, and calls to it are left out of builds that do not define
 * UNITY_EDITOR.
 */
using UnityEngine;


public static class DebugLogger
{
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Log(object o) => Debug.Log(o);
}
