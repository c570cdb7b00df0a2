/*
 * Tests the title screen's tap handling. A helper builds the player, debugger, loading and title
 * objects in the title scene, then steps the engine once. Each test enables loading, taps, and
 * checks which scenes were loaded and what the kept objects report.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleScreenTests : SceneTest
{
    /// <summary>
    /// The cheats flag becomes the DevDebugger's canCheat field, and the field-value pairs go to
    /// the title component.
    /// </summary>
    LoadLevelClickScreen Title(bool cheats, params object[] fields)
    {
        Player();
        EngineHost.Build<DevDebugger>("DevDebugger", "canCheat", cheats);
        Loading();
        LoadLevelClickScreen title = EngineHost.Build<LoadLevelClickScreen>("LoadLevelClickScreen", fields);
        EngineHost.Step();
        return title;
    }

    [Fact]
    public void OneTapLoadsTheFirstMissionWithItsScenery()
    {
        LoadLevelClickScreen title = Title(false);
        // Taps do nothing until this call opens loading.
        title.SetCanLoad(true);
        EngineHost.Tap();

        Assert.Equal(new[] { "C1_A1_M1_D1", "C1_A1_Scenario" }, EngineHost.LoadedScenes);
        Assert.Equal("C1_A1_M1_D1", PlayerLevelController.instance.GetCurrentScene());
        Assert.False(title.GetCanLoad());

        // Back on the title scene, its copy of the player object gives way to the kept one.
        PlayerLevelController kept = PlayerLevelController.instance;
        Open("Title");
        PlayerLevelController copy = Player();
        Assert.Same(kept, PlayerLevelController.instance);
        // Unity's bool conversion of an object is false once it is destroyed, so this checks that
        // the title scene's duplicate was removed.
        Assert.False(copy.gameObject);
    }

    [Fact]
    public void TapsBeforeSetCanLoadAreIgnoredWhateverTheSceneHolds()
    {
        // The title component's own canLoad field is true here, but the tap still loads nothing;
        // only SetCanLoad enables loading.
        Title(false, "canLoad", true);
        EngineHost.Tap();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CheatsLoadTheMenuWithoutScenery()
    {
        Title(true).SetCanLoad(true);
        EngineHost.Tap();
        Assert.Equal(new[] { "Menu" }, EngineHost.LoadedScenes);
        // The cheat route loads the menu alone, so the loading controller has no next scene to
        // report.
        Assert.False(FXLoadingAnimationController.instance.GetNextSceneLoaded());
    }
}
