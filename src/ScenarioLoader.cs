using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs in edit mode too, so the scenery also loads while editing a mission scene.
/// </summary>
[ExecuteInEditMode]
public class ScenarioLoader : MonoBehaviour
{
    [SerializeField, Tooltip("Starts at 1. If 0, it will get the actual scene name.")]
    private uint chapterID;
    [SerializeField, Tooltip("Starts at 1. If 0, it will get the actual scene name.")]
    private uint actID;

    private string stringTemp;

    void Start()
    {
        // Skips loading when the loading animation controller reports the next scene as already
        // loaded.
        if (FXLoadingAnimationController.instance)
        {
            if (!FXLoadingAnimationController.instance.GetNextSceneLoaded())
                LoadScenario();
        }
        else
            LoadScenario();
    }

    private void LoadScenario()
    {
        stringTemp = GetScenarioNameByID();

        if (stringTemp == null)
            return;

#if UNITY_EDITOR
        // In edit mode SceneManager cannot load scenes; the editor opens the scenery's scene file.
        if (!Application.isPlaying)
        {
            UnityEditor.SceneManagement.EditorSceneManager.OpenScene(GetScenarioPathByID(), UnityEditor.SceneManagement.OpenSceneMode.Additive);
            return;
        }
#endif
        // Additive, so the mission scene stays loaded alongside its scenery.
        SceneManager.LoadScene(stringTemp, LoadSceneMode.Additive);
    }

    public void UnloadScenario()
    {
        stringTemp = GetScenarioNameByID();

        if (stringTemp == null)
            return;

        SceneManager.UnloadScene(stringTemp);
    }

    private string GetScenarioNameByID()
    {
        // Uses the first 5 characters of the active scene name, such as "C1_A2". The name needs at
        // least 5 characters, with single-digit chapter and act.
        if (chapterID == 0 || actID == 0)
            return SceneManager.GetActiveScene().name.Substring(0, 5) + "_Scenario";
        if (chapterID > 0 && actID > 0)
            return "C" + chapterID + "_A" + actID + "_Scenario";
        return null;
    }

    private string GetScenarioPathByID()
    {
        if (chapterID == 0 || actID == 0)
            return "Assets/_Scenes/Missions/C" + SceneManager.GetActiveScene().name[1] + "/C" + SceneManager.GetActiveScene().name[1] + "_A" + SceneManager.GetActiveScene().name[4] + "_Scenario.unity";
        if (chapterID > 0 && actID > 0)
            return "Assets/_Scenes/Missions/C" + chapterID + "/C" + chapterID + "_A" + actID + "_Scenario.unity";
        return null;
    }
}
