using UnityEngine;

/// <summary>
/// The mission chosen to play.
/// </summary>
public class MenuLevelPlay : MonoBehaviour
{
    /// <summary>
    /// Stored as given, with no range check; all three start at 0.
    /// </summary>
    int actIndex;
    int missionIndex;
    int difficultyIndex;

    public void SetActIndex(int newIndex)
    {
        actIndex = newIndex;
    }

    public void SetMissionIndex(int newIndex)
    {
        missionIndex = newIndex;
    }

    public void SetDifficultyIndex(int newIndex)
    {
        difficultyIndex = newIndex;
    }
}
