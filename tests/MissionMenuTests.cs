/*
 * Checks the mission menu: the list of mission buttons built from a hand-made prefab, how each
 * button shows unlocked, locked and played missions, how choosing one hands the mission on to the
 * stage, play and player controllers, and how the back panel fills in a mission's details and
 * enables Start after a short delay. MissionButtonPrefab assembles the button tree. MissionList
 * gives it to a PanelFrontController and populates it. Each test then fills buttons with
 * SetMissionButton before asserting on them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionMenuTests : SceneTest
{
    /// <summary>
    /// Exact colors injected into each button's difficulty fields below, so the border assertions
    /// compare against these same values.
    /// </summary>
    static readonly Color normal = new Color(0f, 1f, 0f), hard = new Color(1f, 0.5f, 0f), golden = new Color(1f, 0.8f, 0f);
    /// <summary>
    /// Two separate sprite instances, so a star shows locked or unlocked by which of them it holds.
    /// </summary>
    readonly Sprite starUnlocked = new Sprite(), starLocked = new Sprite();

    public MissionMenuTests()
    {
        // xUnit creates a new instance for each test, so this Menu scene and these controllers are
        // set up afresh before every one.
        Open("Menu");
        Player();
        EngineHost.Build<TextController>("TextController");
        EngineHost.Build<SavedDataController>("SavedDataController");
    }

    /// <summary>The mission button prefab: its texts, images and tag on children of its content.</summary>
    static GameObject MissionButtonPrefab(Transform parent)
    {
        var root = new GameObject("MissionButton");
        root.transform.SetParent(parent);
        ((RectTransform)root.transform).sizeDelta = new Vector2(300f, 80f);
        var content = new GameObject("Content");
        content.transform.SetParent(root.transform);
        root.AddComponent<Image>();
        MissionButton button = root.AddComponent<MissionButton>();
        button.myButton = root.AddComponent<Button>();
        button.titleText = Ui<Text>(content.transform);
        button.difficultyText = Ui<Text>(content.transform);
        button.indexText = Ui<Text>(content.transform);
        button.buttonBorder = Ui<Image>(content.transform);
        button.difficultyBg = Ui<Image>(content.transform);
        button.indexBg = Ui<Image>(content.transform);
        button.starsBg = Ui<Image>(content.transform);
        button.starImages = new[] { Ui<Image>(content.transform), Ui<Image>(content.transform), Ui<Image>(content.transform) };
        var tag = new GameObject("TagNew");
        tag.transform.SetParent(content.transform);
        // These fields are set by name through EngineHost.Set, one name and value pair at a time.
        foreach (object[] field in new[] { new object[] { "tagNewMission", tag }, new object[] { "myChild", content },
            new object[] { "difficultyNormalColor", normal }, new object[] { "difficultyHardColor", hard }, new object[] { "difficultyGoldenColor", golden } })
            EngineHost.Set(button, (string)field[0], field[1]);
        return root;
    }

    PanelFrontController MissionList()
    {
        RectTransform content = (RectTransform)new GameObject("ScrollAreaContent").transform;
        // Arguments after the object name come in name and value pairs: the prefab, the content it
        // sits under and the two star sprites.
        PanelFrontController list = EngineHost.Build<PanelFrontController>("PanelFront", "MissionButton", MissionButtonPrefab(content),
            "scrollAreaContent", content, "starUnlocked", starUnlocked, "starLocked", starLocked);
        // Each test fills buttons only after Populate has run.
        list.Populate();
        return list;
    }

    [Fact]
    public void MissionListShowsEachMissionOnItsOwnButton()
    {
        PanelFrontController list = MissionList();
        list.ActiveMissionButtons(3);
        // The asserts below trace the arguments: button index, unlocked flag, stars earned,
        // difficulty and scene name. Difficulty 1 reads NORMAL and 2 reads HARD, and the title
        // takes act and mission from the name, so C1_A1_M2_D1 gives MISSION 1-2.
        list.SetMissionButton("", 0, true, 3, 1, "C1_A1_M1_D1");
        list.SetMissionButton("", 1, true, 1, 2, "C1_A1_M2_D1");
        list.SetMissionButton("", 2, true, 0, 1, "C1_A1_M3_D1");
        List<MissionButton> buttons = list.GetMissionButtons;

        // Twelve buttons exist whatever number ActiveMissionButtons shows; only the first three
        // are active.
        Assert.Equal(12, buttons.Count);
        Assert.Equal(new[] { true, true, true, false }, new[] { 0, 1, 2, 3 }.Select(i => buttons[i].gameObject.activeSelf));
        Assert.Equal(new[] { "MISSION 1-1", "MISSION 1-2", "MISSION 1-3" }, buttons.Take(3).Select(b => b.titleText.text));
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Take(3).Select(b => b.indexText.text));
        Assert.Equal(new[] { "NORMAL", "HARD", "NORMAL" }, buttons.Take(3).Select(b => b.difficultyText.text));
        // Three stars make the border golden whatever the difficulty; otherwise it follows the
        // difficulty. Here 3 stars at NORMAL give golden, 1 star at HARD gives hard, and 0 stars
        // at NORMAL give normal.
        Assert.Equal(new[] { golden, hard, normal }, buttons.Take(3).Select(b => b.buttonBorder.color));
        // One star earned on the second button lights only the first star.
        Assert.Equal(new[] { starUnlocked, starLocked, starLocked }, buttons[1].starImages.Select(s => s.sprite));
        // The third button has no stars and no save marks it played, so it shows the new tag.
        Assert.True(Field<GameObject>(buttons[2], "tagNewMission").activeSelf);
        // The prefab is 80 high, and the test expects the second button at y -95.
        Assert.Equal(-95f, buttons[1].transform.localPosition.y);
        // Disabling then re-enabling restores interactable only on active buttons, so the inactive
        // fourth stays off.
        list.DisableButtonsInteractable();
        list.SetActiveButtonsInteractable();
        Assert.Equal(new[] { true, true, true, false }, new[] { 0, 1, 2, 3 }.Select(i => buttons[i].myButton.interactable));
    }

    [Fact]
    public void LockedOrPlayedMissionShowsNoNewTag()
    {
        PanelFrontController list = MissionList();
        // Marks the second save as played, which hides the new tag on button 1 even though it
        // earns no stars.
        SavedDataController.instance.saveDataOnJson.missions[1].timesPlayed = 1;
        list.SetMissionButton("", 0, false, 3, 3, "C1_A1_M1_D1");
        list.SetMissionButton("", 1, true, 0, 1, "C1_A1_M2_D1");
        MissionButton locked = list.GetMissionButtons[0];

        // A locked mission shows dashes for name and difficulty, drops the border and shows every
        // star locked, even with 3 stars passed in.
        Assert.Equal("---", locked.titleText.text);
        Assert.Equal("---", locked.difficultyText.text);
        Assert.False(locked.buttonBorder.enabled);
        Assert.All(locked.starImages, s => Assert.Equal(starLocked, s.sprite));
        Assert.False(Field<GameObject>(locked, "tagNewMission").activeSelf);
        Assert.False(Field<GameObject>(list.GetMissionButtons[1], "tagNewMission").activeSelf);
    }

    [Fact]
    public void SelectingAMissionHandsItOn()
    {
        // Passed to Master under their field names, where the button's Action is expected to find
        // them.
        StagePointersProgress stage = EngineHost.Build<StagePointersProgress>("StagePointersProgress");
        MenuLevelPlay play = EngineHost.Build<MenuLevelPlay>("MenuLevelPlay");
        Master("stagePointersProgress", stage, "menuLevelPlay", play);
        PanelFrontController list = MissionList();
        list.SetMissionButton("", 4, true, 0, 2, "C1_A2_M5_D2");
        // Action hands the button index, 4, to the stage controller. It hands act 2, mission 5 and
        // difficulty 2, parsed from C1_A2_M5_D2, to the play controller.
        list.GetMissionButtons[4].Action();

        Assert.Equal(4, Field<int>(stage, "selectedMissionIndex"));
        Assert.Equal(new[] { 2, 5, 2 }, new[] { "actIndex", "missionIndex", "difficultyIndex" }.Select(f => Field<int>(play, f)));
        // The selection also reaches the player: the stage is the mission index plus one, 4 + 1 =
        // 5, recorded for chapter 1, act 2.
        PlayerLevelController.instance.UpdateCurrentMissionStage();
        Assert.Equal(5, PlayerLevelController.instance.GetPLRCurrentMissionStage(1, 2));
    }

    [Fact]
    public void MissionPanelShowsTheMissionAndEnablesStartShortlyAfter()
    {
        Button start = Ui<Button>();
        start.gameObject.AddComponent<Image>();
        // Start begins disabled so the asserts can show the panel enabling it after a delay.
        start.interactable = false;
        Animator startAnimator = Ui<Animator>(), token3D = Ui<Animator>();
        GameObject playScreen = Inactive("PlayScreen");
        PanelBackController panel = EngineHost.Build<PanelBackController>("PanelBack", "headerText", Ui<Text>(), "descriptionText", Ui<Text>(),
            "rewardXPText", Ui<Text>(), "rewardCashText", Ui<Text>(), "requiredStarsText", Ui<Text>(), "difficultyText", Ui<Text>(),
            "TokenSlot2D", Ui<Image>(), "buttonStart", start, "token3DSlotAnimator", token3D, "buttonStartAnimator", startAnimator,
            "BottonPanelPlayScreen", playScreen, "starsImage", new[] { Ui<Image>(), Ui<Image>(), Ui<Image>() },
            "starUnlocked", starUnlocked, "starLocked", starLocked);
        // Only entry 1 is configured; entry 0 is blank, so the panel is seen to pick by index.
        var missions = new List<MissionStats> { new MissionStats(), new MissionStats { rewardXP = 1500, rewardCash = 300, difficultyIndex = 3, starsQuantity = 2, title = "Harbour", description = "Hold the harbour." } };
        panel.LoadMissions(missions);
        panel.ConfigurePanel(1);

        // XP gets a plus sign and a thousands separator, so 1500 becomes +1,500; difficulty 3
        // reads INSANE.
        Assert.Equal(new[] { "Harbour", "Hold the harbour.", "+1,500", "+300", "INSANE" },
            new[] { "headerText", "descriptionText", "rewardXPText", "rewardCashText", "difficultyText" }.Select(f => TextOf(panel, f)));
        // starsQuantity 2 lights the first two stars.
        Assert.Equal(new[] { starUnlocked, starUnlocked, starLocked }, Field<Image[]>(panel, "starsImage").Select(s => s.sprite));
        Assert.True(Field<Image>(panel, "TokenSlot2D").enabled);
        // The description is sized to its text: one line at the stub's default font size 14 gives
        // a height of 14.
        Assert.Equal(14f, Field<Text>(panel, "descriptionText").rectTransform.sizeDelta.y);
        // After 0.03 s Start is still off and after 0.06 s it is on, so its delay lies between the
        // two; the animate trigger fires with it.
        EngineHost.Step(0.03f);
        Assert.False(start.interactable);
        EngineHost.Step(0.03f);
        Assert.True(start.interactable);
        Assert.True(startAnimator.WasTriggered(AnimatorStrings.hash_t_ANIMATE));

        panel.SetPlayScreenActive(true);
        panel.HideToken3DSlot();
        Assert.True(playScreen.activeSelf);
        Assert.True(token3D.WasTriggered(AnimatorStrings.hash_t_HIDE));
    }
}
