/*
 * Shows a pop-up for refilling tokens, either by spending premium currency or by watching a
 * rewarded ad, and counts down to the next token. OpenPopUp wires the buttons and translated texts
 * once through SetReferences, shows the child panel and starts a countdown coroutine that
 * refreshes each real second while tokens are below the maximum. When
 * PlayerLevelController.artificialIntelligence is above zero, a second coroutine picks one of the
 * two recovery paths by itself after one second. AnimationClosePopUp only plays the exit
 * animation, while ClosePopUp stops every coroutine and hides the child panel.
 */
using System.Collections;
using DraveZo;
using UnityEngine;
using UnityEngine.UI;

public class MenuLevelTokensPopUp : MonoBehaviour
{
    [SerializeField] GameObject MyChild;
    [SerializeField] Text currencyPremiumAmountText;
    [SerializeField] Text popUpTimeNumber;
    [SerializeField] Text buttonFreeTokensText;
    [SerializeField] Text notEnoughTokensText;
    [SerializeField] Text extraInfoText;
    [SerializeField] Text nextTokenText;
    [SerializeField] Text notifyText;

    [SerializeField] Toggle notifyTokenToggle;

    [SerializeField] Button buttonBuy;
    [SerializeField] Button buttonFreeTokens;
    [SerializeField] Button buttonClose;
    [SerializeField] Button buttonBg;

    /// <summary>
    /// Keeps SetReferences to a single run. Without it, each OpenPopUp would add another listener
    /// to every button and to the toggle, and one click would run its action several times.
    /// </summary>
    bool referencesIsSet;

    float timeLeftInSeconds;
    string seconds;
    string minutes;
    string hours;

    GameObject CanvasOverlayTemp;
    Animator myAnimator;

    private void Awake()
    {
        
    }

    void SetReferences()
    {
        if (referencesIsSet)
            return;
        referencesIsSet = true;

        //Set Notifications Toggle
        notifyTokenToggle.isOn = PlayerPrefs.GetInt("CFG_notifyTokenToggle", 1) == 1;
        // isOn is restored from PlayerPrefs before this listener is added, so restoring it does
        // not schedule or cancel a notification. A stored value missing from PlayerPrefs counts as
        // on (default 1). The listener ignores its bool and ActivateToggle reads isOn instead.
        notifyTokenToggle.onValueChanged.AddListener((bool a) => { ActivateToggle(); });

        // The animator is fetched only here, so the close and recovery methods depend on OpenPopUp
        // having run at least once.
        myAnimator = this.GetComponent<Animator>();

        buttonBuy.onClick.AddListener(()=> { RecoverAllTokensByCurrencyPremium(); });
        buttonFreeTokens.onClick.AddListener(() => { AdButtonTokenAction(); });
        buttonClose.onClick.AddListener(() => { AnimationClosePopUp(); });
        buttonBg.onClick.AddListener(() => { AnimationClosePopUp(); });
        buttonFreeTokensText.text = TextController.instance.TranslateAndChangeCase("titleWatchVideo", TextController.ChangeCase.Upper);
        TextController.instance.TranslateAndWriteText(notEnoughTokensText, "titleTokensPopUp");
        TextController.instance.TranslateAndWriteText(extraInfoText, "messageTokensPopUpPanel");
        TextController.instance.TranslateAndWriteText(nextTokenText, "titleNextToken");
        TextController.instance.TranslateAndWriteText(notifyText, "titleNotifyToken");
    }

    public void OpenPopUp()
    {
        SetReferences();
        MyChild.SetActive(true);
        myAnimator.SetTrigger(AnimatorStrings.hash_t_ANIMATE);
        TextController.instance.TranslateAndWriteText(currencyPremiumAmountText, "titleYouHave", TextController.ChangeCase.Upper);
        // Reads back the text written just above, so the translated "you have" prefix must be
        // written first and the amount is appended after a space.
        TextController.instance.WriteText(currencyPremiumAmountText, currencyPremiumAmountText.text + " " + MenuManager.instance.GetPremiumCurrencyAmount());
        gameObject.SetActive(true);
        StartCoroutine(UpdateTokenFilledRoutine());
        if (PlayerLevelController.artificialIntelligence > 0)
            StartCoroutine(ArtificialIntelligenceRecoverToken());
    }

    IEnumerator ArtificialIntelligenceRecoverToken()
    {
        // A real-time wait, so the automatic choice still happens when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        if (MenuManager.instance.GetPremiumCurrencyAmount() >= MenuManager.instance.GetTokensRecoveryCost())
            RecoverAllTokensByCurrencyPremium();
        else
        {
            DebugOnEditor.Log("Watching video to recover tokens.");
            AdButtonTokenAction();
        }
    }

    public void AnimationClosePopUp()
    {
        // Only starts the exit animation; the panel stays visible and the countdown keeps running
        // until ClosePopUp is called.
        myAnimator.SetTrigger(AnimatorStrings.hash_t_RESET);
        myAnimator.SetTrigger(AnimatorStrings.hash_b_GOOUT);
    }

    public void ClosePopUp()
    {
        myAnimator.SetTrigger(AnimatorStrings.hash_t_RESET);
        StopAllCoroutines();
        MyChild.SetActive(false);
    }

    public void ActivateToggle()
    {
        //Toggle value stored at PlayerPrefs
        if (notifyTokenToggle.isOn)
        {
            PlayerPrefs.SetInt("CFG_notifyTokenToggle", 1);
            PushNotificator.instance.ScheduleNotificationForTokenRecovery();
        }
        else
        {
            PlayerPrefs.SetInt("CFG_notifyTokenToggle", 0);
            PushNotificator.instance.UnScheduleNotificationForTokenRecovery();
        }
    }

    public void RecoverAllTokensByCurrencyPremium()
    {
        myAnimator.SetTrigger(AnimatorStrings.hash_t_RESET);
        if (MenuManager.instance.GetPremiumCurrencyAmount() >= MenuManager.instance.GetTokensRecoveryCost())
        {
            MenuManager.instance.RecoverAllTokensByCurrencyPremium();
            if (MenuManager.instance.MenuIsOpen())
                InventoryController.instance.PacksDatabaseHighlight("dKp64ERzxKVw", true);
            else if (MasterController.instance.GameController)
            {
                // Checked in this order after paying: an ended session or a dead player retries
                // the mission, otherwise an open continue screen revives, otherwise a paused game
                // restarts the scene; with none of these nothing more happens in game.
                if (MasterController.instance.GameController.GetPlaySessionEnded() || MasterController.instance.GameController.GetPlayerIsDead())
                    MasterController.instance.GameController.RetryMission();//restart mission
                else if (MasterController.instance.UIController.GetContinueScreenActive())
                    MasterController.instance.GameController.AdrenalineRevival();
                else if (MasterController.instance.GameController.GetGamePaused())
                    MasterController.instance.MenuSettingsController.RestartScene();
            }
            AnimationClosePopUp();
        }
        else
        {
            Debug.Log("Not enough currency amount");
            // Without enough currency the store opens and the panel is hidden at once, skipping
            // the exit animation.
            MenuManager.instance.OpenCurrencyPremiumStore();
            ClosePopUp();
        }

        // Runs on both branches, hiding any error message whenever an error controller instance
        // exists.
        if (ErrorMessageController.instance)
            ErrorMessageController.instance.ErrorMessageHide();
    }

    public void AdButtonTokenAction()
    {
        myAnimator.SetTrigger(AnimatorStrings.hash_t_RESET);
        MenuManager.instance.ShowRewardedAdToken();
        ClosePopUp();
    }

    public bool GetPopUpActive()
    {
        return MyChild.activeSelf;
    }

    IEnumerator UpdateTokenFilledRoutine()
    {
        SetPopUpTimeNumber();
        // If tokens are already at the maximum the loop is skipped and the label goes straight to
        // 00:00 after the first update.
        while (MenuManager.instance.GetTokensAmount() < MenuManager.instance.GetTokensMax())
        {
            yield return CoroutineUtil.WaitForRealSeconds(1f);
            SetPopUpTimeNumber();
        }
        popUpTimeNumber.text = "00:00";
        yield return null;
    }

    void SetPopUpTimeNumber()
    {
        // Abs turns a negative time into a positive count. Minutes are not capped at 59: 125 s
        // shows "02:05", and 3700 s shows "61:40".
        timeLeftInSeconds = Mathf.Abs(MenuManager.instance.GetTimeForNextToken());
        minutes = ((int)timeLeftInSeconds / 60).ToString("00");
        seconds = ((int)timeLeftInSeconds % 60).ToString("00");
        popUpTimeNumber.text = minutes + ":" + seconds;
    }
}
