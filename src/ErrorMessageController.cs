using UnityEngine;

public class ErrorMessageController : MonoBehaviour
{
    [SerializeField] GameObject errorMessage;

    /// <summary>
    /// Set on Awake, so the most recently awoken instance is the one kept.
    /// </summary>
    public static ErrorMessageController instance;

    private void Awake()
    {
        instance = this;
    }

    public void ErrorMessageHide()
    {
        errorMessage.SetActive(false);
    }
}
