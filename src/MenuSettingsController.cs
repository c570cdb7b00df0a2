using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSettingsController : MonoBehaviour
{
    public void RestartScene()
    {
        // Reloads the active scene by name through the loading animation.
        FXLoadingAnimationController.instance.LoadNextScene(SceneManager.GetActiveScene().name);
    }
}
