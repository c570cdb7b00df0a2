using UnityEngine;

/// <summary>
/// The scene's controllers, each null where the scene has none.
/// </summary>
public class MasterController : MonoBehaviour
{
    public GameController GameController;
    public UIController UIController;
    public MenuSettingsController MenuSettingsController;
    public StagePointersProgress StagePointersProgress;
    public MenuLevelPlay MenuLevelPlay;
    public GameOverController GameOverController;
    public MenuUIController MenuUIController;

    [SerializeField, Tooltip("The boss's remaining share, 0 to 1.")]
    float bossProgress = 1f;

    public static MasterController instance;

    private void Awake()
    {
        instance = this;
    }

    public float GetBossProgress()
    {
        return bossProgress;
    }
}
