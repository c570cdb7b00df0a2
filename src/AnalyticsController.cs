using System.Collections.Generic;
using Services;
using UnityEngine;

public class AnalyticsController : MonoBehaviour
{
    /// <summary>
    /// Set on Awake, so the most recently awoken instance replaces any earlier one.
    /// </summary>
    public static AnalyticsController instance;

    private void Awake()
    {
        instance = this;
    }

    public void Event_PlayerLevelUp(int level)
    {
        Analytics.CustomEvent("PlayerLevelUp", new Dictionary<string, object> { { "level", level } });
    }
}
