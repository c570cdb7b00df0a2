using UnityEngine;

/// <summary>
/// The scene's controllers, each null where the scene has none.
/// </summary>
public class MasterController : MonoBehaviour
{
    [SerializeField] GameController gameController;
    [SerializeField] UIController uiController;
    [SerializeField] MenuSettingsController menuSettingsController;
    [SerializeField] StagePointersProgress stagePointersProgress;
    [SerializeField] MenuLevelPlay menuLevelPlay;
    [SerializeField] GameOverController gameOverController;
    [SerializeField] MenuUIController menuUIController;

    /// <summary>
    /// Nothing in this class writes it, so it keeps its inspector value, 1 by default.
    /// </summary>
    [SerializeField, Tooltip("The boss's remaining share, 0 to 1.")]
    float bossProgress = 1f;

    /// <summary>
    /// Set on Awake, so the most recently awoken instance replaces any earlier one.
    /// </summary>
    public static MasterController instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each of these getters returns null in scenes that have no such controller, so callers must
    /// check before use.
    /// </summary>
    public GameController GameController
    {
        get { return gameController; }
    }

    public UIController UIController
    {
        get { return uiController; }
    }

    public MenuSettingsController MenuSettingsController
    {
        get { return menuSettingsController; }
    }

    public StagePointersProgress StagePointersProgress
    {
        get { return stagePointersProgress; }
    }

    public MenuLevelPlay MenuLevelPlay
    {
        get { return menuLevelPlay; }
    }

    public GameOverController GameOverController
    {
        get { return gameOverController; }
    }

    public MenuUIController MenuUIController
    {
        get { return menuUIController; }
    }

    public float GetBossProgress()
    {
        return bossProgress;
    }
}
