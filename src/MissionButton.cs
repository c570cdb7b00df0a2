/*
 * Sets up one entry in the mission list. PanelFrontController writes the public index fields, the
 * button's interactable state and allStarsAchieved, then calls SetMissionButton. That method
 * builds a translation key for the title, colours the border by difficulty, and picks golden,
 * active or locked colours from myButton.interactable. Action copies the selection into
 * PlayerLevelController, StagePointersProgress and MenuLevelPlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour
{
    //LOCAL COLORS
    [SerializeField][Header("BUTTON COLORS")] Color activeButton = new Color(255 / 255f, 176 / 255f, 121 / 255f);//orange color
    [SerializeField] Color goldenButton = new Color(255 / 255f, 215 / 255f, 0);//gold color

    [SerializeField] Color inactiveButton;//to see the color edit "Color" option on its prefab

    [HideInInspector] public int myIndex;
    [HideInInspector] public string missionName;

    public Text titleText;
    public Text difficultyText;
    public Text indexText;
    public Button myButton;
    public Image buttonBorder;
    public Image difficultyBg;
    public Image indexBg;
    public Image starsBg;
    public Image[] starImages;
    public Animator myAnimator;

    [SerializeField]GameObject tagNewMission;
    [SerializeField] GameObject myChild;
    string lockedInfo = "---";

    [SerializeField][Header("TAG COLORS")]
    Color difficultyNormalColor;
    [SerializeField]
    Color difficultyHardColor;
    [SerializeField]
    Color difficultyInsaneColor;
    [SerializeField]
    Color difficultyGoldenColor;

    [HideInInspector] public int chapterIndex;
    [HideInInspector] public int actIndex;
    [HideInInspector] public int missionIndex;
    [HideInInspector] public int difficultyIndex;
    [HideInInspector] public bool allStarsAchieved;

    /// <summary>
    /// Holds the interactable state captured in SetMissionButton. PanelFrontController can switch
    /// interactable off for every button and still restore only the unlocked ones from this value.
    /// </summary>
    public bool GetButtonIsActive
    {
        get { return buttonIsActive; }
    }

    bool buttonIsActive;

    string titleTextTemp;
    //==============================
    //METHODS:
    //==============================
    public void SetButtonActive(bool newState)
    {
        myChild.SetActive(newState);
    }

    public void SetMissionButton()
    {
        SetButtonActive(true);

        //Text title button
        titleTextTemp = "titleNameC" + chapterIndex + "_A" + actIndex;
        // Example: chapter 1, act 2, mission 3 gives "titleNameC1_A2_M3_D1". The suffix is always
        // D1, so every difficulty of a mission shares one title key.
        titleTextTemp = titleTextTemp + "_M" + missionIndex + "_D1";
        TextController.instance.TranslateAndWriteText(titleText, titleTextTemp, TextController.ChangeCase.Upper);
        //Mission Index Number
        TextController.instance.WriteText(indexText, (myIndex + 1).ToString());
        //Color
        buttonIsActive = myButton.interactable;
        //Difficulty button Index && In Active color      
        switch (difficultyIndex)
        {
            // A difficulty outside 1–3 matches no case, so the border and difficulty text keep
            // whatever an earlier setup left on them.
            case 1:
                buttonBorder.enabled = true;
                buttonBorder.color = difficultyNormalColor;
                TextController.instance.TranslateAndWriteText(difficultyText, "titleNormal", TextController.ChangeCase.Upper);
                break;
            case 2:
                buttonBorder.enabled = true;
                buttonBorder.color = difficultyHardColor;
                TextController.instance.TranslateAndWriteText(difficultyText, "titleHard", TextController.ChangeCase.Upper);
                break;
            case 3:
                buttonBorder.enabled = true;
                buttonBorder.color = difficultyInsaneColor;
                TextController.instance.TranslateAndWriteText(difficultyText, "titleInsane", TextController.ChangeCase.Upper);
                break;
        }
        if (buttonIsActive)
        {
            //Check if Mission was concluded with 3 stars
            if (allStarsAchieved)
            {
                //GOLDEN COLORS
                myButton.image.color = goldenButton;
                // The golden border replaces the difficulty colour set by the switch above.
                buttonBorder.color = difficultyGoldenColor;
            }
            else
            {
                //ACTIVE COLOR
                myButton.image.color = activeButton;
            }
        }
        else
        {
            //INACTIVE COLOR
            myButton.image.color = inactiveButton;
            // A locked button hides its border and overwrites the translated title and difficulty
            // just written with "---".
            buttonBorder.enabled = false;
            buttonBorder.color = inactiveButton;

            TextController.instance.WriteText(titleText, lockedInfo);
            TextController.instance.WriteText(difficultyText, lockedInfo);
        }

        // These backgrounds copy the border colour chosen above, so they must follow the branches.
        // The "new" tag then shows only on an unlocked mission whose save records zero plays.
        indexBg.color = buttonBorder.color;
        starsBg.color = buttonBorder.color;
        difficultyBg.color = buttonBorder.color;
        //Show New Tag
        if (PlayerLevelController.instance.GetMissionsSave(missionName).timesPlayed == 0 && buttonIsActive)
            tagNewMission.SetActive(true);
        else
            tagNewMission.SetActive(false);
    }

    public void Action()
    {
        //Saving the information
        PlayerLevelController.instance.SetCurrentMissionStats(myIndex);
        // Parses missionName into PlayerLevelController's current chapter, act and mission, the
        // same side effect PanelFrontController reads after calling it.
        PlayerLevelController.instance.SplitSceneName(missionName);
        //Mission Controller Script
        MasterController.instance.StagePointersProgress.SetSelectedMissionIndex(myIndex);
        MasterController.instance.MenuLevelPlay.SetActIndex(actIndex);
        MasterController.instance.MenuLevelPlay.SetMissionIndex(missionIndex);
        MasterController.instance.MenuLevelPlay.SetDifficultyIndex(difficultyIndex);
    }
}
