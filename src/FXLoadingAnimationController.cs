using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the loading animation and loads the next scene. Kept across scene loads, so a mission's
/// ScenarioLoader can ask whether its scenery was already loaded here.
/// </summary>
public class FXLoadingAnimationController : MonoBehaviour
{
    bool nextSceneLoaded;

    public static FXLoadingAnimationController instance;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void LoadNextScene(string sceneName)
    {
        GetComponent<Animator>().SetTrigger(AnimatorStrings.hash_t_ANIMATE);
        PlayerLevelController.instance.SetCurrentScene(sceneName);
        SceneManager.LoadScene(sceneName);
        // Only a mission scene, one the missions database knows, has a chapter; its act's scenery
        // is loaded beside it.
        nextSceneLoaded = PlayerLevelController.instance.GetCurrentChapter() > 0;
        if (nextSceneLoaded)
            SceneManager.LoadScene("C" + PlayerLevelController.instance.GetCurrentChapter() + "_A" + PlayerLevelController.instance.GetCurrentAct() + "_Scenario", LoadSceneMode.Additive);
    }

    public bool GetNextSceneLoaded()
    {
        return nextSceneLoaded;
    }
}
