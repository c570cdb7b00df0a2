/*
 * Fills the back face of a mission panel with details of one entry from the list given to
 * LoadMissions. ConfigurePanel stores the index, tells PlayerLevelController which mission is
 * selected and writes title, description, rewards, difficulty and stars. It then fits the
 * description box to its text height and shows or hides the 2D token slot. The start button
 * becomes interactable and animates 0.05 s later through Invoke, so LoadMissions must run before
 * ConfigurePanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelBackController : MonoBehaviour
{
    [SerializeField] Text headerText;
    [SerializeField] Text descriptionText;
    [SerializeField] Text rewardXPText;
    [SerializeField] Text rewardCashText;
    [SerializeField] Text requiredStarsText;
    [SerializeField] Text difficultyText;
    [SerializeField] Image TokenSlot2D;
    [SerializeField] Button buttonStart;
    [SerializeField] Animator token3DSlotAnimator;
    [SerializeField] Animator buttonStartAnimator;
    [SerializeField] GameObject BottonPanelPlayScreen;
    [SerializeField] Image[] starsImage;
    [SerializeField] Sprite starUnlocked;
    [SerializeField] Sprite starLocked;

    int i;
    int sceneIndex;//PlayerLevel Manager Indexes: System of selection
    /// <summary>
    /// Holds the list reference passed to LoadMissions, and sceneIndex must be a valid index into
    /// it.
    /// </summary>
    List<MissionStats> missionStatsTemp = new List<MissionStats>();

    int currentActTemp;//PlayerLevel Manager Indexes: Act actions
    bool useToken;      
    bool panelFlipCompleted;
    
    string sceneNameTemp;
    string playerPrefsPlayedTemp;
    string playerPrefsStarsTemp;

    Vector2 newRectSize;
    Vector3 initialRectPosition;


    GameObject myGameobject;
    Button buttonTemp;

    Color enabledButtonColor;
    Sprite enabledButtonSprite;

    private void Awake()
    {
        myGameobject = this.gameObject;
        enabledButtonColor = buttonStart.image.color;
        enabledButtonSprite = buttonStart.image.sprite;
        // The start button begins disabled and becomes interactable only through StartAnimation.
        buttonStartAnimator.SetTrigger(AnimatorStrings.hash_b_DISABLE);
    }

    //METHODS:
    //==============================
    public void LoadMissions(List<MissionStats> newMissionStats)
    {
        missionStatsTemp = newMissionStats;
    }

    public void ConfigurePanel(int newSceneIndex)
    {
        sceneIndex = newSceneIndex;
        //BACK DISPLAY:
        PlayerLevelController.instance.SetMenuLevelMissionIndex(newSceneIndex);
        sceneNameTemp = PlayerLevelController.instance.GetCurrentScene();
        // Must run before the token slot check below, because it sets useToken from the mission
        // entry.
        ConfigurePanelBack();

        //Autosizing Description fitting the box (only works for one line box)
        newRectSize.x = descriptionText.rectTransform.sizeDelta.x;
        // Keeps the width and sets the height to the text's preferred height rounded up, e.g. 47.3
        // becomes 48.
        newRectSize.y = Mathf.CeilToInt(descriptionText.preferredHeight);
        descriptionText.rectTransform.sizeDelta = newRectSize;
        // Resets y and z to zero while keeping x, so the box returns to its anchor line after
        // resizing.
        initialRectPosition = Vector3.zero;
        initialRectPosition.x = descriptionText.rectTransform.localPosition.x;
        descriptionText.rectTransform.localPosition = initialRectPosition;
        //Token Slot 2D
        if (useToken)
            TokenSlot2D.enabled = true;
        else
            TokenSlot2D.enabled = false;
    }

    void ConfigurePanelBack()
    {
        TextController.instance.WriteText(headerText, missionStatsTemp[sceneIndex].title);
        TextController.instance.WriteText(descriptionText, missionStatsTemp[sceneIndex].description);
        useToken = missionStatsTemp[sceneIndex].useToken;
        // "n0" writes no decimals with the current culture's group separator, e.g. 1500 may show
        // as "+1,500".
        TextController.instance.WriteText(rewardXPText, "+" + missionStatsTemp[sceneIndex].rewardXP.ToString("n0"));
        TextController.instance.WriteText(rewardCashText, "+" + missionStatsTemp[sceneIndex].rewardCash.ToString("n0"));
        // Only 1, 2 and 3 write a label; any other value leaves the previous mission's difficulty
        // text.
        switch (missionStatsTemp[sceneIndex].difficultyIndex)
        {
            case 1:
                TextController.instance.TranslateAndWriteText(difficultyText, "titleNormal", TextController.ChangeCase.Upper);
                break;
            case 2:
                TextController.instance.TranslateAndWriteText(difficultyText, "titleHard", TextController.ChangeCase.Upper);
                break;
            case 3:
                TextController.instance.TranslateAndWriteText(difficultyText, "titleInsane", TextController.ChangeCase.Upper);
                break;
        }
        //STARS BLOCK
        for (i = 0; i < starsImage.Length; i++)
        {
            // Every star is reset to locked first so stars from the previously shown mission do
            // not carry over.
            starsImage[i].sprite = starLocked;
        }
        //Showing max stars already got by the player
        for (i = 0; i < missionStatsTemp[sceneIndex].starsQuantity; i++)
        {
            // Unlocks the first starsQuantity images, e.g. 2 lights the first two. starsQuantity
            // must not exceed starsImage.Length.
            starsImage[i].sprite = starUnlocked;
        }
        
        //**FIX: this forces the text size in case of the JSON gets updated in-game
        headerText.Rebuild(CanvasUpdate.PostLayout);
        descriptionText.Rebuild(CanvasUpdate.PostLayout);
        rewardXPText.Rebuild(CanvasUpdate.PostLayout);
        rewardCashText.Rebuild(CanvasUpdate.PostLayout);
        difficultyText.Rebuild(CanvasUpdate.PostLayout);

        // Invoke looks the method up by name, so renaming StartAnimation stops the start button
        // from being enabled, with no compile error.
        Invoke("StartAnimation", 0.05f);
    }

    void StartAnimation()
    {
        buttonStart.interactable = true;
        buttonStartAnimator.SetTrigger(AnimatorStrings.hash_t_ANIMATE);
    }

    public bool IsUsingTokenSlot()
    {
        return useToken;
    }

    public void EnableMyGameobject()
    {
        // Falls back to gameObject when Awake has not run yet, as happens while the object has
        // never been active.
        if (myGameobject == null)
            myGameobject = this.gameObject;
        myGameobject.SetActive(true);
    }

    public void DisableMyGameobject()
    {
        if (myGameobject == null)
            myGameobject = this.gameObject;
        myGameobject.SetActive(false);
    }

    public void SetPlayScreenActive(bool newState)
    {
        BottonPanelPlayScreen.SetActive(newState);
        // Runs whether newState is true or false, so the start button is made interactable either
        // way.
        StartAnimation();
    }

    public int GetSceneIndex()
    {
        return sceneIndex;
    }

    public void HideToken3DSlot()
    {
        token3DSlotAnimator.SetTrigger(AnimatorStrings.hash_t_HIDE);
    }

    public void ShowToken3DSlot()
    {
        token3DSlotAnimator.SetTrigger(AnimatorStrings.hash_t_SHOW);
    }
}
