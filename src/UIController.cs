using UnityEngine;

public class UIController : MonoBehaviour
{
    [SerializeField] GameObject continueScreen;

    public bool GetContinueScreenActive()
    {
        // activeSelf ignores the parents, so this can be true while the screen is hidden by an
        // inactive parent.
        return continueScreen.activeSelf;
    }

    public void SetContinueScreenActive(bool newState)
    {
        continueScreen.SetActive(newState);
    }
}
