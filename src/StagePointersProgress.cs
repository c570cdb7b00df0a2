using UnityEngine;

public class StagePointersProgress : MonoBehaviour
{
    /// <summary>
    /// Stored as given, with no range check; it starts at 0.
    /// </summary>
    int selectedMissionIndex;

    public void SetSelectedMissionIndex(int newIndex)
    {
        selectedMissionIndex = newIndex;
    }
}
