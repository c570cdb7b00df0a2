using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The mission's play state.
/// </summary>
public class GameController : MonoBehaviour
{
    [SerializeField] int score;
    [SerializeField] bool playerIsDead;
    [SerializeField] bool playSessionEnded;
    [SerializeField] bool gamePaused;

    public int GetScore()
    {
        return score;
    }

    public bool GetPlayerIsDead()
    {
        return playerIsDead;
    }

    public bool GetPlaySessionEnded()
    {
        return playSessionEnded;
    }

    public bool GetGamePaused()
    {
        return gamePaused;
    }

    public void RetryMission()
    {
        // Reloads the active scene by name, so the mission starts again from its scene's initial
        // state.
        FXLoadingAnimationController.instance.LoadNextScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Only the death flag is cleared; score and the other flags stay. This throws if
    /// MasterController has not awoken or the scene has no UIController.
    /// </summary>
    public void AdrenalineRevival()
    {
        playerIsDead = false;
        MasterController.instance.UIController.SetContinueScreenActive(false);
    }
}
