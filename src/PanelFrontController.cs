/*
 * Builds and drives the scrolling list of mission buttons. Populate clones the template twelve
 * times under scrollAreaContent, stacks each clone one button height plus 15 units below the last,
 * and hides the template. ActiveMissionButtons shows the first N, sizes the scroll content and
 * scrolls to the current mission stage. SetMissionButton fills one button by index before running
 * that button's own setup, and the interactable helpers lock every button and later restore only
 * the unlocked ones. Populate must run once before any method that indexes the lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelFrontController : MonoBehaviour
{
    [SerializeField] GameObject SideMissionBlocker;
    [SerializeField] GameObject MissionButton;//MissionButton Prefab initial obj
    [SerializeField] Image sideMissionBlockerIcon;
    [SerializeField] Text sideMissionBlockerText;

    [SerializeField] Sprite availableIcon;
    [SerializeField] Sprite lockedIcon;

    [SerializeField] Sprite starUnlocked;
    [SerializeField] Sprite starLocked;
    [SerializeField] int starUnlockedWidth = 25;
    [SerializeField] int starLockedWidth = 18;
    [SerializeField] int maximumStars;

    [SerializeField] RectTransform scrollAreaContent;

    /// <summary>
    /// Fixed number of clones; newQuantity and newIndex passed to the methods below must stay
    /// within it.
    /// </summary>
    int missionButtonsQuantity = 12;
    int i;
    int j;
    int mainStageId;
    int sideStageId;
    int activeActIndex;
    //Used for notification tag above the Play button
    int notificationQuantity;
    int missionButtonDistanceY;
    int countTemp;
    int indexTemp;
    bool notificationActive;
    float scrollBorder = 10f;
    Vector2 availableIconSize = new Vector2(35f, 35f);
    Vector2 lockedIconSize = new Vector2(50f, 50f);
    List<GameObject> MissionButtons = new List<GameObject>();
    /// <summary>
    /// Parallel to MissionButtons: the same index holds a clone's GameObject and its MissionButton
    /// component.
    /// </summary>
    List<MissionButton> missionButtons = new List<MissionButton>();

    string checkPlayerPrefsTemp;

    GameObject myGameobject;
    GameObject MissionButtonTemp;
    LevelsPointer activeLevelsPointer;

    public enum ButtonType
    {
        MainMission,
        SideMission0,
        SideMission1,
        SideMission2
    }

    public List<MissionButton> GetMissionButtons
    {
        get { return missionButtons; }
    }

    //==============================

    private void Awake()
    {
        myGameobject = this.gameObject;
    }

    public void Populate()
    {
        // Vertical spacing between buttons, e.g. a template 100 high gives 115.
        missionButtonDistanceY = (int)MissionButton.GetComponent<RectTransform>().rect.height + 15;

        for (i = 0; i < missionButtonsQuantity; i++)
        {
            //Creating buttons
            MissionButtonTemp = Instantiate(MissionButton);
            MissionButtonTemp.GetComponent<RectTransform>().SetParent(scrollAreaContent);
            // SetParent keeps world position by default, which can change local scale, so scale is
            // reset to one.
            MissionButtonTemp.transform.localScale = Vector3.one;
            //Adding buttons
            MissionButtons.Add(MissionButtonTemp);
            //Control position
            MissionButtons[i].transform.localPosition = new Vector3(MissionButton.transform.localPosition.x, MissionButton.transform.localPosition.y-(missionButtonDistanceY * i));
            //Adding button variables
            missionButtons.Add(MissionButtons[i].GetComponent<MissionButton>());
        }
        // The template is hidden only after cloning, so the clones were made from an active
        // object.
        MissionButton.SetActive(false);
    }

    public void ActiveMissionButtons(int newQuantity)
    {
        //Disable everything first of all
        countTemp = MissionButtons.Count;
        // Every button is hidden first so a smaller quantity than last time leaves no extra
        // buttons showing.
        for (i = 0; i < countTemp; i++)
        {
            MissionButtons[i].SetActive(false);
        }

        //Turning the buttons active that will be necessary
        for (i = 0; i < newQuantity; i++)
        {
            // Content height is 2 × 10 border + height × (N + 1) + 15 × N, e.g. height 100 and N =
            // 5 give 20 + 600 + 75 = 695.
            MissionButtons[i].SetActive(true);
        }
        //Resizing Scroll View
        scrollAreaContent.sizeDelta = new Vector2(0, (2 * scrollBorder) + (MissionButton.GetComponent<RectTransform>().rect.height * (newQuantity + 1)) + (15 * (newQuantity)));
        // Stage 0 or 1 stays at the top; otherwise the list scrolls so the current button sits one
        // spacing below the top. With spacing 115 and the template at y 0, stage 4 lies at y −460
        // and the content moves to 345.
        indexTemp = PlayerLevelController.instance.GetCurrentMissionStage();
        //Just to scroll up in case is in mission 1 or 2 == Stay on top
        if (indexTemp < 2)
            scrollAreaContent.localPosition = new Vector2(0, 0);
        else
            scrollAreaContent.localPosition = new Vector2(0, Mathf.Abs(MissionButtons[indexTemp].transform.localPosition.y) - (missionButtonDistanceY));
    }

    //==============================
    //AUXILIARY METHODS
    //==============================
    public void EnableMyGameobject()
    {
        if (myGameobject == null)
            myGameobject = this.gameObject;
        myGameobject.SetActive(true);
        // Hides each button's visible child only; it reappears when SetMissionButton calls
        // SetButtonActive(true).
        for (i = 0; i < missionButtonsQuantity; i++)
        {
            missionButtons[i].SetButtonActive(false);
        }
    }

    public void DisableMyGameobject()
    {
        if (myGameobject == null)
            myGameobject = this.gameObject;
        myGameobject.SetActive(false);
    }

    public void DisableButtonsInteractable()
    {
        for (i = 0; i < missionButtons.Count; i++)
        {
            missionButtons[i].myButton.interactable = false;
        }
    }

    public void SetActiveButtonsInteractable()
    {
        for (i = 0; i < missionButtons.Count; i++)
        {
            // Only the buttons that SetMissionButton set active become interactable again.
            missionButtons[i].myButton.interactable = missionButtons[i].GetButtonIsActive;
        }
    }

    public void SetButtonsComponent(bool newState)
    {
        for (i = 0; i < missionButtons.Count; i++)
        {
            // Switches the whole Button component, unlike the interactable state that
            // MissionButton keeps track of.
            missionButtons[i].myButton.enabled = newState;
        }
    }

    public void SetActiveLevelsPointer(LevelsPointer newActiveLevelsPointer)
    {
        activeLevelsPointer = newActiveLevelsPointer;
    }

    public LevelsPointer GetActiveLevelsPointer()
    {
        return activeLevelsPointer;
    }
    //------------------------------------------------------
    //BUTTONS METHODS
    //------------------------------------------------------
    public void SetMissionButton(string newTitle, int newIndex, bool newIsActive, int newStarsAchieved, int newDifficulty, string newMissionName)
    {
        missionButtons[newIndex].myIndex = newIndex;
        // Set before the call at the end of this method, because MissionButton.SetMissionButton
        // reads interactable to pick colours.
        missionButtons[newIndex].myButton.interactable = newIsActive;
        //Setting off all stars
        for (i = 0; i < 3; i++)
        {
            // Assumes each button has at least three star images.
            missionButtons[newIndex].starImages[i].sprite = starLocked;
            missionButtons[newIndex].starImages[i].rectTransform.sizeDelta = new Vector2(starLockedWidth, starLockedWidth);
        }
        //Setting on the stars achieved
        if (newIsActive)
        {
            for (i = 0; i < newStarsAchieved; i++)
            {
                missionButtons[newIndex].starImages[i].sprite = starUnlocked;
                missionButtons[newIndex].starImages[i].rectTransform.sizeDelta = new Vector2(starUnlockedWidth, starUnlockedWidth);
            }
            // Only unlocked buttons update allStarsAchieved; a locked one keeps its earlier value,
            // which its setup ignores while locked.
            if (newStarsAchieved == 3)
            {
                missionButtons[newIndex].allStarsAchieved = true;
            }
            else
            {
                missionButtons[newIndex].allStarsAchieved = false;
            }
        }
        missionButtons[newIndex].difficultyIndex = newDifficulty;
        missionButtons[newIndex].missionName = newMissionName;
        // Loads this mission's chapter, act and mission into PlayerLevelController, which the
        // three reads below depend on.
        PlayerLevelController.instance.SplitSceneName(newMissionName);
        missionButtons[newIndex].chapterIndex = PlayerLevelController.instance.GetCurrentChapter();
        missionButtons[newIndex].actIndex = PlayerLevelController.instance.GetCurrentAct();
        missionButtons[newIndex].missionIndex = PlayerLevelController.instance.GetCurrentMission();
        missionButtons[newIndex].SetMissionButton();
    }
}
