using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    /// <summary>
    /// Yields frames until the real time has moved on by the given seconds, whatever the time scale.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
            yield return null;
    }
}
