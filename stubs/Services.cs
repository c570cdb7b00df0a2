// Stand-ins for the outside services the game calls: analytics, rewarded video ads and local
// notifications. They record what they are asked and play or send nothing.
using System;
using System.Collections.Generic;

namespace Services
{
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();
        public static void CustomEvent(string eventName, Dictionary<string, object> parameters) => events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
    }

    public static class RewardedAds
    {
        /// <summary>Plays nothing and reports the video watched.</summary>
        public static void Show(Action<bool> onFinished) => onFinished(true);
    }

    public static class LocalNotifications
    {
        /// <summary>Each scheduled notification by id, with its delay in seconds.</summary>
        public static readonly Dictionary<int, float> scheduled = new Dictionary<int, float>();
        public static void Schedule(int id, float delaySeconds) => scheduled[id] = delaySeconds;
        public static void Cancel(int id) => scheduled.Remove(id);
    }
}
