/*
 * Tests the tokens popup against the services it calls: the menu manager, inventory, error
 * message, notifications and, in a mission, the master controller's game and UI. PopUp saves the
 * currency and 2 tokens, advances the clock to 174.3 s, and builds each service before the popup,
 * so the popup finds them when it opens. Tests then open the popup, drive its buttons, toggle or
 * the automatic player, and read tokens, currency, texts, animator triggers and scheduled
 * notifications.
 */
using Services;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TokensPopUpTests : SceneTest
{
    /// <summary>
    /// These are kept so tests can check whether the store or the error message was shown.
    /// </summary>
    GameObject store, errorMessage;

    /// <summary>
    /// The popup and the services it calls. Tokens: 2 of 5 saved at time 0, one back every 300 s; the
    /// clock at 174.3 s, so 125.7 s to the next one.
    /// </summary>
    MenuLevelTokensPopUp PopUp(int currencyPremium)
    {
        PlayerPrefsEncrypted.SetInt("PLR_currencyPremium", currencyPremium);
        PlayerPrefs.SetInt("PLR_tokens", 2);
        // A token comes back every 300 s, so 300 - 174.3 = 125.7 s remain until the next one.
        EngineHost.Step(174.3f);
        store = Inactive("CurrencyPremiumStore");
        errorMessage = new GameObject("ErrorMessage");
        EngineHost.Build<TextController>("TextController");
        EngineHost.Build<MenuManager>("MenuManager", "currencyPremiumStore", store);
        EngineHost.Build<PushNotificator>("PushNotificator");
        EngineHost.Build<InventoryController>("InventoryController");
        EngineHost.Build<ErrorMessageController>("ErrorMessageController", "errorMessage", errorMessage);
        MenuLevelTokensPopUp popUp = EngineHost.Build<MenuLevelTokensPopUp>("TokensPopUp", "MyChild", Inactive("Content"),
            "currencyPremiumAmountText", Ui<Text>(), "popUpTimeNumber", Ui<Text>(), "buttonFreeTokensText", Ui<Text>(),
            "notEnoughTokensText", Ui<Text>(), "extraInfoText", Ui<Text>(), "nextTokenText", Ui<Text>(), "notifyText", Ui<Text>(),
            "notifyTokenToggle", Ui<Toggle>(), "buttonBuy", Ui<Button>(), "buttonFreeTokens", Ui<Button>(),
            "buttonClose", Ui<Button>(), "buttonBg", Ui<Button>());
        popUp.gameObject.AddComponent<Animator>();
        return popUp;
    }

    Animator Animator(MenuLevelTokensPopUp popUp)
    {
        return popUp.GetComponent<Animator>();
    }

    [Fact]
    public void OpenShowsCurrencyAndCountdownUntilClosed()
    {
        MenuLevelTokensPopUp popUp = PopUp(250);
        popUp.OpenPopUp();

        Assert.True(popUp.GetPopUpActive());
        Assert.Equal("YOU HAVE 250", TextOf(popUp, "currencyPremiumAmountText"));
        // 125.7 s shows as 02:05: whole minutes and whole seconds, with the fraction dropped.
        Assert.Equal("02:05", TextOf(popUp, "popUpTimeNumber"));
        Assert.Equal("WATCH A VIDEO", TextOf(popUp, "buttonFreeTokensText"));
        Assert.Equal("Next token in", TextOf(popUp, "nextTokenText"));
        EngineHost.Step(1.05f);
        // 1.05 s later, 124.65 s remain, which shows as 02:04.
        Assert.Equal("02:04", TextOf(popUp, "popUpTimeNumber"));

        popUp.AnimationClosePopUp();
        Assert.True(Animator(popUp).WasTriggered(AnimatorStrings.hash_b_GOOUT));
        // The close animation alone leaves the popup active; ClosePopUp is what deactivates it.
        Assert.True(popUp.GetPopUpActive());
        popUp.ClosePopUp();
        Assert.False(popUp.GetPopUpActive());
        EngineHost.Step(1.05f);
        // Once closed, the countdown stops updating, so the text stays at 02:04.
        Assert.Equal("02:04", TextOf(popUp, "popUpTimeNumber"));
    }

    [Fact]
    public void RefillWithCurrencyInTheMenuFillsTokensAndHighlightsThePack()
    {
        Open("Menu");
        MenuLevelTokensPopUp popUp = PopUp(250);
        popUp.OpenPopUp();
        Field<Button>(popUp, "buttonBuy").onClick.Invoke();

        // The refill spends 50 currency, 250 to 200, and raises tokens from 2 to the maximum of 5.
        Assert.Equal(200, MenuManager.instance.GetPremiumCurrencyAmount());
        Assert.Equal(5, MenuManager.instance.GetTokensAmount());
        Assert.Contains("dKp64ERzxKVw", Field<System.Collections.Generic.HashSet<string>>(InventoryController.instance, "packsHighlighted"));
        Assert.True(Animator(popUp).WasTriggered(AnimatorStrings.hash_b_GOOUT));
        Assert.False(errorMessage.activeSelf);
        // The countdown sees the tokens at their maximum.
        EngineHost.Step(1.05f);
        Assert.Equal("00:00", TextOf(popUp, "popUpTimeNumber"));
    }

    [Fact]
    public void TooLittleCurrencyOpensTheStoreAndClosesThePopUp()
    {
        Open("Menu");
        // 49 is below the 50 the refill costs, so nothing is spent and the store opens instead.
        MenuLevelTokensPopUp popUp = PopUp(49);
        popUp.OpenPopUp();
        popUp.RecoverAllTokensByCurrencyPremium();

        Assert.True(store.activeSelf);
        Assert.False(popUp.GetPopUpActive());
        Assert.Equal(49, MenuManager.instance.GetPremiumCurrencyAmount());
        Assert.Equal(2, MenuManager.instance.GetTokensAmount());
        Assert.False(errorMessage.activeSelf);
    }

    /// <summary>
    /// In a mission, an ended or dead play retries it, else an open continue screen revives, else a
    /// paused game restarts the scene. A reload destroys the mission scene's objects.
    /// </summary>
    [Theory]
    [InlineData(false, true, true, true, true, false)]
    [InlineData(false, false, true, true, false, true)]
    [InlineData(false, false, false, true, true, false)]
    [InlineData(false, false, false, false, false, false)]
    public void RefillInAMissionRetriesRevivesOrRestarts(bool ended, bool dead, bool continueScreen, bool paused, bool reloaded, bool revived)
    {
        Player();
        Loading();
        Open("C1_A1_M1_D1");
        GameObject continueObject = new GameObject("ContinueScreen");
        continueObject.SetActive(continueScreen);
        // No row sets ended, so rows 1 and 2 contrast a dead player with a living one that has the
        // continue screen open.
        GameController game = EngineHost.Build<GameController>("GameController", "playSessionEnded", ended, "playerIsDead", dead, "gamePaused", paused);
        Master("gameController", game, "uiController", EngineHost.Build<UIController>("UIController", "continueScreen", continueObject),
            "menuSettingsController", EngineHost.Build<MenuSettingsController>("MenuSettingsController"));
        MenuLevelTokensPopUp popUp = PopUp(250);
        popUp.OpenPopUp();
        popUp.RecoverAllTokensByCurrencyPremium();

        // With Unity's null check, !game is true once the reload has destroyed the mission's
        // GameController.
        Assert.Equal(reloaded, !game);
        // A reload adds a second entry after the mission scene that Open loaded.
        Assert.Equal(reloaded ? 2 : 1, EngineHost.LoadedScenes.Count);
        // The continue screen stays up only when it was open and no revive happened.
        Assert.Equal(continueScreen && !revived, continueObject.activeSelf);
    }

    [Fact]
    public void RewardedVideoFillsTokensAndClosesThePopUp()
    {
        MenuLevelTokensPopUp popUp = PopUp(250);
        popUp.OpenPopUp();
        // The video fills tokens to 5 without spending currency.
        Field<Button>(popUp, "buttonFreeTokens").onClick.Invoke();

        Assert.Equal(5, MenuManager.instance.GetTokensAmount());
        Assert.Equal(250, MenuManager.instance.GetPremiumCurrencyAmount());
        Assert.False(popUp.GetPopUpActive());
    }

    /// <summary>After one real second, currency when there is enough, else the video.</summary>
    [Theory]
    [InlineData(250, 200)]
    [InlineData(49, 49)]
    public void ArtificialIntelligenceRefillsByItselfAfterOneSecond(int currency, int currencyAfter)
    {
        MenuLevelTokensPopUp popUp = PopUp(currency);
        PlayerLevelController.artificialIntelligence = 1;
        popUp.OpenPopUp();
        // At 0.9 s the automatic player has not acted yet; by 1.1 s it has.
        EngineHost.Step(0.9f);
        Assert.Equal(2, MenuManager.instance.GetTokensAmount());
        EngineHost.Step(0.2f);

        Assert.Equal(5, MenuManager.instance.GetTokensAmount());
        // With 49 it takes the video route, so the currency is unchanged and the store is never
        // opened.
        Assert.Equal(currencyAfter, MenuManager.instance.GetPremiumCurrencyAmount());
        Assert.False(store.activeSelf);
    }

    [Fact]
    public void NotifyToggleSavesAndSchedulesOrCancels()
    {
        PlayerPrefs.SetInt("CFG_notifyTokenToggle", 0);
        // A notification with id 1 is scheduled in advance so the test can see that opening the
        // popup leaves it untouched.
        LocalNotifications.Schedule(1, 10f);
        MenuLevelTokensPopUp popUp = PopUp(250);
        popUp.OpenPopUp();
        Toggle toggle = Field<Toggle>(popUp, "notifyTokenToggle");
        // Opening applies the saved value and neither schedules nor cancels.
        Assert.False(toggle.isOn);
        Assert.Equal(10f, LocalNotifications.scheduled[1]);

        toggle.isOn = true;
        Assert.Equal(1, PlayerPrefs.GetInt("CFG_notifyTokenToggle"));
        // Full in 125.7 s for the next token and 300 s for each of the two after it.
        Assert.Equal(725.7f, LocalNotifications.scheduled[1], 2);
        toggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("CFG_notifyTokenToggle"));
        Assert.Empty(LocalNotifications.scheduled);

        // The rewarded ad fills tokens to the maximum, so turning the toggle back on finds nothing
        // to schedule.
        MenuManager.instance.ShowRewardedAdToken();
        toggle.isOn = true;
        Assert.Empty(LocalNotifications.scheduled);
    }
}
