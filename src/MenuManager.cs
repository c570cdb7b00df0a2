using Services;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Play tokens and premium currency. The saved token count grows by one each tokenRecoverySeconds
/// since the saved time, up to tokensMax.
/// </summary>
public class MenuManager : MonoBehaviour
{
    [SerializeField] int tokensMax = 5;
    [SerializeField] int tokenRecoverySeconds = 300;
    [SerializeField] int tokensRecoveryCost = 50;
    [SerializeField] GameObject currencyPremiumStore;

    private const string tokensKey = "PLR_tokens";
    private const string tokensTimeKey = "PLR_tokensTime";
    private const string currencyPremiumKey = "PLR_currencyPremium";

    public static MenuManager instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The saved time is whole seconds of realtimeSinceStartup. With nothing saved it reads 0, so
    /// all the time since startup counts.
    /// </summary>
    float GetSecondsSinceTokensSaved()
    {
        return Time.realtimeSinceStartup - PlayerPrefs.GetInt(tokensTimeKey, 0);
    }

    public int GetTokensAmount()
    {
        // With nothing saved, the count defaults to tokensMax, so the tokens start full. For
        // example, 2 saved tokens, 700 s elapsed and 300 s per token give 2 + 2 = 4, capped at 5.
        return System.Math.Min(PlayerPrefs.GetInt(tokensKey, tokensMax) + (int)(GetSecondsSinceTokensSaved() / tokenRecoverySeconds), tokensMax);
    }

    public int GetTokensMax()
    {
        return tokensMax;
    }

    public int GetTokenRecoverySeconds()
    {
        return tokenRecoverySeconds;
    }

    /// <summary>
    /// Seconds left to the next token, 0 at the maximum.
    /// </summary>
    public float GetTimeForNextToken()
    {
        if (GetTokensAmount() >= tokensMax)
            return 0f;
        // For example, 700 s elapsed at 300 s per token leaves 300 - 100 = 200 s.
        return tokenRecoverySeconds - GetSecondsSinceTokensSaved() % tokenRecoverySeconds;
    }

    public int GetPremiumCurrencyAmount()
    {
        return PlayerPrefsEncrypted.GetInt(currencyPremiumKey, 0);
    }

    public int GetTokensRecoveryCost()
    {
        return tokensRecoveryCost;
    }

    public void RecoverAllTokensByCurrencyPremium()
    {
        // The balance goes through PlayerPrefsEncrypted while the tokens use plain PlayerPrefs.
        PlayerPrefsEncrypted.SetInt(currencyPremiumKey, GetPremiumCurrencyAmount() - tokensRecoveryCost);
        FillTokens();
    }

    public void ShowRewardedAdToken()
    {
        // Refills only when the callback reports the ad as watched.
        RewardedAds.Show((bool watched) => { if (watched) FillTokens(); });
    }

    void FillTokens()
    {
        // Saving the count and the time together restarts recovery from now.
        PlayerPrefs.SetInt(tokensKey, tokensMax);
        PlayerPrefs.SetInt(tokensTimeKey, (int)Time.realtimeSinceStartup);
    }

    public bool MenuIsOpen()
    {
        // Compares the name with "Menu", so renaming that scene changes the result.
        return SceneManager.GetActiveScene().name == "Menu";
    }

    public void OpenCurrencyPremiumStore()
    {
        currencyPremiumStore.SetActive(true);
    }
}
