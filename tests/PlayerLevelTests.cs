/*
 * Checks the player progress controller: level and XP bar maths, the level rewards table and
 * parsing the current mission from the scene name. It also covers finding mission saves, mission
 * stages, top scores, remote release settings and the editor-built weight table. PlayerWithXP
 * stores XP in PlayerPrefs before building the inventory and player, so both are built with those
 * values in place. Other tests open a mission scene first, because the current chapter, act,
 * mission and difficulty are read from its name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerLevelTests : SceneTest
{
    PlayerLevelController PlayerWithXP(int xp, int xpBeforeMission)
    {
        // The current total, 1500 in the first test, sets the new level; the total before the
        // mission, 900, sets the current level.
        PlayerPrefs.SetInt("PLR_XP", xp);
        PlayerPrefs.SetInt("PLR_XPTemp", xpBeforeMission);
        EngineHost.Build<InventoryController>("InventoryController");
        return Player();
    }

    [Fact]
    public void LevelFromXPFillsTheBarsAndReportsTheLevelUp()
    {
        Image currentBar = Ui<Image>(), newBar = Ui<Image>();
        GameObject levelUp = Inactive("LevelUp");
        Master("menuUIController", EngineHost.Build<MenuUIController>("MenuUIController", "currentXPBar", currentBar, "newXPBar", newBar, "levelUp", levelUp));
        EngineHost.Build<AnalyticsController>("AnalyticsController");
        PlayerLevelController player = PlayerWithXP(1500, 900);

        // 900 XP lies in level 3, from 380 to 1000, and 1500 lies in level 4, from 1000 to 1800,
        // so a level was gained.
        Assert.True(player.CheckNewLevelAchieved());
        Assert.Equal(new[] { 4, 1000, 1800 }, new[] { player.GetNewPlayerLevel(), player.GetNewLevelGradeBeforeXP(), player.GetNewLevelGradeAfterXP() });
        Assert.Equal(3, player.GetCurrentPlayerLevel());
        // While the level-up shows, the new bar is full. Completing it refills the bar to the
        // share of level 4 earned, (1500-1000)/(1800-1000) = 0.625, and sends a PlayerLevelUp
        // event with the level.
        player.NewLevelAchieved();
        Assert.Equal(1f, newBar.fillAmount);
        Assert.True(levelUp.activeSelf);
        player.CompleteNewLevelAchieved();
        Assert.Equal(0.625f, newBar.fillAmount);
        Assert.Equal("PlayerLevelUp", Analytics.events[0].Key);
        Assert.Equal(4, Analytics.events[0].Value["level"]);

        // The current bar uses the earlier total, (900-380)/(1000-380), about 0.84. XPTemp then
        // catches up to 1500, so no level up remains pending.
        player.UpdateProgressBars();
        Assert.Equal((900f - 380f) / (1000f - 380f), currentBar.fillAmount);
        Assert.Equal(1500, InventoryController.instance.GetPlayerXPTemp());
        Assert.False(player.CheckNewLevelAchieved());
    }

    [Fact]
    public void LevelRewardsFollowTheRewardsTable()
    {
        PlayerLevelController player = PlayerWithXP(1500, 0);
        // With no earlier total the limits still come from 1500: level 4 spans 1000 to 1800, and
        // its first reward is a weight.
        Assert.Equal(new Vector2(1000f, 1800f), player.GetCurrentXPLimits());
        Assert.Equal(4, player.GetPlayerLevel());
        Assert.Equal("Weight", player.rewardsDatabase.GetRewardComponents(4)[0].key);
    }

    [Fact]
    public void PastTheLastRequiredXPThereIsNoLevel()
    {
        // 376988 is past the last XP bound, so the limits come back zero and the level is 0, not
        // the top level.
        PlayerLevelController player = PlayerWithXP(376988, 0);
        Assert.Equal(Vector2.zero, player.GetCurrentXPLimits());
        Assert.Equal(0, player.GetPlayerLevel());
    }

    [Fact]
    public void RewardsRangeFromLevelTwoToTheLastLevel()
    {
        DraveZo.RewardsDatabase rewards = Player().rewardsDatabase;
        // Fifty entries cover levels 2 to 51, so level n reads entry n - 2; levels 1 and 52 have
        // none.
        Assert.Equal(50, rewards.levels.Count);
        Assert.Same(rewards.levels[0].rewards, rewards.GetRewardComponents(2));
        Assert.Same(rewards.levels[49].rewards, rewards.GetRewardComponents(51));
        Assert.Null(rewards.GetRewardComponents(52));
        Assert.Null(rewards.GetRewardComponents(1));
    }

    [Fact]
    public void CurrentMissionComesFromTheSceneName()
    {
        Open("C1_A2_M3_D2");
        EngineHost.Build<TextController>("TextController");
        // Acts and missions count from one in the scene name, so C1_A2_M3_D2 makes act 2's third
        // mission, index 14, the current one.
        var act2 = new ActStats { starsToUnlock = 9, missions = { new MissionStats(), new MissionStats(), new MissionStats { index = 14 } } };
        PlayerLevelController player = EngineHost.Build<PlayerLevelController>("PlayerLevelController", "acts", new List<ActStats> { new ActStats(), act2 });

        Assert.Equal(new[] { 1, 2, 3, 2 }, new[] { player.GetCurrentChapter(), player.GetCurrentAct(), player.GetCurrentMission(), player.GetCurrentDifficult() });
        Assert.Equal("C1_A2_M3_D2", player.GetCurrentScene());
        // The title key ends in D1 although the scene is D2.
        Assert.Equal("titleNameC1_A2_M3_D1", player.GetCurrentScene_titleName());
        // The translated name shows act and mission, MISSION 2-3, without the chapter.
        Assert.Equal("MISSION 2-3", player.GetCurrentSceneTranslated(1, 2, 3, TextController.ChangeCase.Upper));
        Assert.Equal(new[] { 2500, 5000, 7500, 3 }, new[] { player.GetCurrentMissionScore1Star(), player.GetCurrentMissionScore2Stars(), player.GetCurrentMissionScore3Stars(), player.GetCurrentMissionLives() });
        Assert.Equal(new[] { "Life", "Weight" }, player.GetCurrentMissionItems());
        Assert.Equal(new[] { 150, 750 }, new[] { player.GetActiveSceneRewardCash(), player.GetActiveSceneRewardXP() });
        // GetActStats takes the act number, so 2 reads the second list entry.
        Assert.Equal(9, player.GetActStats(2).starsToUnlock);
        Assert.Equal(14, player.GetCurrentMissionStats().index);
    }

    [Fact]
    public void ASceneTheDatabaseLacksGivesZeros()
    {
        PlayerLevelController player = Player();
        player.SetCurrentScene("C1_A2_M3_D2");
        // A name that is not a mission resets all four parts to zero, rather than keeping the
        // previous scene's.
        player.SetCurrentScene("Menu");
        Assert.Equal("C0_A0_M0_D0", player.GetCurrentScene());
        // SplitSceneName on its own does the same.
        player.SplitSceneName("C1_A3_M4_D3");
        player.SplitSceneName("Title");
        Assert.Equal("C0_A0_M0_D0", player.GetCurrentScene());
    }

    [Fact]
    public void MissionSavesAreFoundByNameAndIndices()
    {
        Open("C1_A1_M4_D1");
        EngineHost.Build<SavedDataController>("SavedDataController");
        PlayerLevelController player = Player();

        // 36 saves make three acts of twelve missions; the names show act 1 at D1, act 2 at D2 and
        // act 3 at D3.
        Assert.Equal(36, SavedDataController.instance.saveDataOnJson.missions.Count);
        // A name without a difficulty matches the save it begins, so C1_A1_M2 finds C1_A1_M2_D1.
        Assert.Equal("C1_A1_M2_D1", player.GetMissionsSave("C1_A1_M2").name);
        // The three-number form takes a zero-based mission, so 5 finds M6.
        Assert.Equal("C1_A1_M6_D1", player.GetMissionsSave(1, 1, 5).name);
        Assert.Equal("C1_A1_M4_D1", player.GetMissionsSave(1, 1, 2, 1).name);
        Assert.Equal("C1_A2_M6_D2", player.GetMissionsSave(1, 2, 5).name);
        Assert.Equal("C1_A3_M4_D3", player.GetMissionsSave(1, 3, 2, 1).name);
        Assert.Equal("C1_A2_M6_D2", player.GetMissionsSaveSorted(1, 2, 2, 2).name);
        Assert.Equal("C1_A1_M1_D1", player.GetPreviousMissionSave("C1_A1_M2").name);
        // Next crosses from the last mission of act 1 into act 2, whose missions are D2.
        Assert.Equal("C1_A2_M1_D2", player.GetNextMissionSave("C1_A1_M12").name);
        // True while the next mission is in the same act; M12 is the last of its act.
        Assert.True(player.CompareNextMissionAct("C1_A1_M11_D1"));
        Assert.False(player.CompareNextMissionAct("C1_A1_M12_D1"));
        // The current save follows the opened scene, C1_A1_M4_D1.
        Assert.Equal("C1_A1_M4_D1", player.GetCurrentMissionSave().name);
    }

    [Fact]
    public void MissionSavesAtTheEndsOrMissingGiveNothing()
    {
        // No mission scene is opened here, so there is no current mission save.
        EngineHost.Build<SavedDataController>("SavedDataController");
        PlayerLevelController player = Player();
        // The first and last missions have no neighbour beyond them, and unknown names find
        // nothing.
        Assert.Null(player.GetPreviousMissionSave("C1_A1_M1_D1"));
        Assert.Null(player.GetNextMissionSave("C1_A3_M12_D3"));
        Assert.False(player.CompareNextMissionAct("C9_A9"));
        Assert.Null(player.GetMissionsSave("C9_A9"));
        Assert.Null(player.GetCurrentMissionSave());
    }

    [Fact]
    public void ASavedGameIsReadBack()
    {
        // A JSON save holding one mission is read in place of a fresh list, and its timesPlayed
        // comes back as written.
        PlayerPrefs.SetString("SaveDataOnJson", "{\"missions\":[{\"name\":\"C1_A1_M1_D1\",\"timesPlayed\":3}]}");
        EngineHost.Build<SavedDataController>("SavedDataController");
        Assert.Equal(3, Player().GetMissionsSave("C1_A1_M1_D1").timesPlayed);
    }

    [Fact]
    public void MissionStageOnlyRisesPerAct()
    {
        Open("C1_A2_M1_D2");
        PlayerLevelController player = Player();
        // Mission index 4 gives stage 5, one past the index. Index 2 afterwards would give 3,
        // which is not kept because the stage only rises.
        player.SetCurrentMissionStats(4);
        player.UpdateCurrentMissionStage();
        player.SetCurrentMissionStats(2);
        player.UpdateCurrentMissionStage();

        Assert.Equal(5, player.GetCurrentMissionStage());
        Assert.Equal(5, player.GetPLRCurrentMissionStage(1, 2));
        // Stages are kept per chapter and act, so act 1 of chapter 1 stays at 0.
        Assert.Equal(0, player.GetCurrentMissionStage(1, 1));
    }

    [Fact]
    public void MissionStageIsCappedAtEleven()
    {
        Open("C1_A1_M1_D1");
        PlayerLevelController player = Player();
        // Index 20 would give 21, but the stage stops at 11.
        player.SetCurrentMissionStats(20);
        player.UpdateCurrentMissionStage();
        Assert.Equal(11, player.GetCurrentMissionStage());
    }

    [Fact]
    public void AHigherScoreBecomesTheActsTopScore()
    {
        Open("C1_A2_M3_D2");
        GameController game = EngineHost.Build<GameController>("GameController", "score", 9500);
        Master("gameController", game);
        PlayerLevelController player = Player();

        // One top score per act: act 2 uses entry 1, 9000, the only one that 9500 replaces.
        Assert.Equal(new[] { 8700, 9000, 11000 }, new[] { 0, 1, 2 }.Select(player.GetTopScores_SureShot));
        Assert.True(player.SetNewTopScore_SureShot());
        Assert.Equal(9500, player.GetTopScoreCurrentScene());
        Assert.Equal(9500, player.GetTopScores_SureShot(1));
        Assert.Equal(8700, player.GetTopScores_SureShot(0));
        // 9400 is below the stored 9500, so nothing changes and false comes back.
        EngineHost.Set(game, "score", 9400);
        Assert.False(player.SetNewTopScore_SureShot());
        Assert.Equal(9500, player.GetTopScoreCurrentScene());
    }

    [Fact]
    public void ATopScoreIndexPastTheTableGivesZero()
    {
        // The table has three entries, so index 3 gives 0.
        Assert.Equal(0, Player().GetTopScores_SureShot(3));
    }

    [Fact]
    public void RemoteSettingsSetTheReleaseDateAndKeepWhatIsAbsent()
    {
        PlayerLevelController player = Player();
        EngineHost.DeliverRemoteSettings(new Dictionary<string, object> { { "releaseDay", 12 }, { "releaseMonth", 5 }, { "releaseYear", 2027 }, { "releaseMissionName", "C1_A3_M1_D3" }, { "releaseVersion", 1.2f } });
        // A later delivery with only releaseDay changes that field and leaves the rest as first
        // delivered.
        EngineHost.DeliverRemoteSettings(new Dictionary<string, object> { { "releaseDay", 20 } });

        Assert.Equal(new[] { 20, 5, 2027 }, new[] { player.releaseDay, player.releaseMonth, player.releaseYear });
        Assert.Equal("C1_A3_M1_D3", player.releaseMissionName);
        Assert.Equal(1.2f, player.releaseVersion);
    }

    [Fact]
    public void ChangeLevelValuesRebuildsTheWeightTable()
    {
        var weights = new List<float> { 10f };
        weights.AddRange(new float[39]);
        // Only the first weight, 10, is given; the other 39 are zero for Populate to fill.
        PlayerLevelController player = EngineHost.Build<PlayerLevelController>("PlayerLevelController", "_weightGrade", weights);
        // The editor runs the [ContextMenu] method.
        typeof(PlayerLevelController).GetMethod("Populate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(player, null);

        // Weights rise by 1.5 up to entry 32, where 10 + 32 × 1.5 = 58, then by 0.5, giving 58.5
        // at 33 and 61.5 at 39.
        Assert.Equal(new[] { 10f, 11.5f, 13f }, player.weightGrade.Take(3));
        Assert.Equal(58f, player.weightGrade[32]);
        Assert.Equal(58.5f, player.weightGrade[33]);
        Assert.Equal(61.5f, player.weightGrade[39]);
    }
}
