using UnityEngine;

/// <summary>
/// Logs in the editor only; builds of the game stay silent.
/// </summary>
public static class DebugOnEditor
{
    public static void Log(string message)
    {
#if UNITY_EDITOR
        Debug.Log(message);
#endif
    }
}
