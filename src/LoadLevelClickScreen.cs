using UnityEngine;

/// <summary>
/// Title screen. Taps are ignored until SetCanLoad(true).
/// </summary>
public class LoadLevelClickScreen : MonoBehaviour
{
    private string NextScene;
    private string FirstPlayScene;//Just to check if is the first time the player plays it

    [SerializeField] bool checkFirstPlay;
    [SerializeField] bool canLoad;
    [SerializeField] AudioSource bgm;

    DevDebugger devDebuggerScript;

    // Use this for initialization
    void Start()
    {
        // Starts false whatever the inspector holds.
        canLoad = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (canLoad)
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (DevDebugger.instance.CanCheat())
                    FXLoadingAnimationController.instance.LoadNextScene("Menu");
                else
                {
                    // These indices match the scene name loaded next.
                    PlayerLevelController.instance.SetCurrentScene(1, 1, 1, 1);
                    FXLoadingAnimationController.instance.LoadNextScene("C1_A1_M1_D1");
                }
                // Cleared so one tap starts only one load.
                SetCanLoad(false);
            }
        }
    }

    public bool GetCanLoad()
    {
        return canLoad;
    }

    public void SetCanLoad(bool newState)
    {
        canLoad = newState;
    }
}
