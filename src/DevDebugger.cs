using UnityEngine;

/// <summary>
/// Developer cheats, off unless the scene turns them on.
/// </summary>
public class DevDebugger : MonoBehaviour
{
    [SerializeField] bool canCheat;

    public static DevDebugger instance;

    private void Awake()
    {
        instance = this;
    }

    public bool CanCheat()
    {
        return canCheat;
    }
}
