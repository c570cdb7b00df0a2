using UnityEngine;

/// <summary>
/// Marks the level pointer that the mission list keeps as the active one.
/// </summary>
public class LevelsPointer : MonoBehaviour
{
}
