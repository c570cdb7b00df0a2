using Services;
using UnityEngine;

/// <summary>
/// Local notification for when the play tokens are full again.
/// </summary>
public class PushNotificator : MonoBehaviour
{
    private const int tokenRecoveryNotificationId = 1;

    public static PushNotificator instance;

    private void Awake()
    {
        instance = this;
    }

    public void ScheduleNotificationForTokenRecovery()
    {
        int tokensMissing = MenuManager.instance.GetTokensMax() - MenuManager.instance.GetTokensAmount();
        if (tokensMissing <= 0)
            return;
        // The next token comes in GetTimeForNextToken; each further one a whole recovery interval later.
        LocalNotifications.Schedule(tokenRecoveryNotificationId, MenuManager.instance.GetTimeForNextToken() + (tokensMissing - 1) * MenuManager.instance.GetTokenRecoverySeconds());
    }

    public void UnScheduleNotificationForTokenRecovery()
    {
        LocalNotifications.Cancel(tokenRecoveryNotificationId);
    }
}
