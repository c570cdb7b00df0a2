using UnityEngine;

public class GameOverController : MonoBehaviour
{
    /// <summary>
    /// Set per scene in the inspector; nothing in this class changes it.
    /// </summary>
    [SerializeField] bool bossMission;

    public bool IsBossMission()
    {
        return bossMission;
    }
}
