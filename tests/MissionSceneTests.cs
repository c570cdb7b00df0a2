/*
 * Checks the in-mission progress bar and the loader of an act's scenery scene. ProgressBar builds
 * a camera whose path clip lasts 10 s and a 1000-wide canvas holding the bar. It also builds a
 * game-over controller with the boss mode and boss progress, then the bar controller on top of
 * these. The time stepped before FillProgressBar sets how far along the path the player is.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionSceneTests : SceneTest
{
    /// <summary>
    /// Set by ProgressBar and read by the tests after the controller changes them.
    /// </summary>
    Image fill;
    RectTransform pin;
    GameObject bar;

    /// <summary>A mission whose camera path takes 10 s, and its progress bar on a 1000-wide canvas.</summary>
    PlayerProgressBarController ProgressBar(bool bossMission, float bossProgress)
    {
        var camera = new GameObject("Animation Camera");
        camera.AddComponent<Animation>().clip = new AnimationClip { name = "MissionPath", length = 10f };
        var canvas = (RectTransform)new GameObject("Canvas").transform;
        canvas.sizeDelta = new Vector2(1000f, 200f);
        bar = new GameObject("ProgressBar");
        bar.transform.SetParent(canvas);
        fill = Ui<Image>(bar.transform);
        pin = (RectTransform)new GameObject("PinYou").transform;
        Master("gameOverController", EngineHost.Build<GameOverController>("GameOverController", "bossMission", bossMission), "bossProgress", bossProgress);
        return EngineHost.Build<PlayerProgressBarController>("PlayerProgressBar", "ProgressBarObj", bar, "fillImage", fill, "progressBarPinYou", pin);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineHost.Step();
    }

    [Fact]
    public void ProgressBarGrowsInThenFillsTowardTheMissionsProgress()
    {
        PlayerProgressBarController progressBar = ProgressBar(false, 1f);
        Assert.False(bar.activeSelf);
        // Half of the 10 s path has run, so the progress the test expects is 0.5.
        EngineHost.Step(5f);
        // The second argument becomes the bar's anchored y, 20 here.
        progressBar.FillProgressBar(0f, 20f, true);

        Assert.True(bar.activeSelf);
        Assert.Equal(0.5f, progressBar.getPlayerProgressPercentage, 3);
        Assert.Equal(new Vector2(0f, 20f), ((RectTransform)bar.transform).anchoredPosition);
        EngineHost.Step();
        // One frame in, the bar is partway through growing in; the bound of 1.21 allows an
        // overshoot.
        Assert.InRange(bar.transform.localScale.y, 0.2f, 1.21f);
        Frames(200);
        Assert.Equal(Vector3.one, bar.transform.localScale);
        // The fill eases toward 0.5 and after 200 frames is within 0.005 of it; the pin then sits
        // at 900 times the fill.
        Assert.InRange(fill.fillAmount, 0.495f, 0.5f);
        Assert.Equal(900f * fill.fillAmount, pin.anchoredPosition.x, 2);
    }

    [Fact]
    public void BossMissionProgressIsTheBossesLostShare()
    {
        PlayerProgressBarController progressBar = ProgressBar(true, 0.75f);
        progressBar.FillProgressBar(0f, 0f, false);
        // No time has been stepped, so the value comes from the boss: with 0.75 of the boss left
        // the expected progress is 0.26.
        Assert.Equal(0.26f, progressBar.getPlayerProgressPercentage, 5);
    }

    [Fact]
    public void HidingStopsTheFill()
    {
        PlayerProgressBarController progressBar = ProgressBar(false, 1f);
        EngineHost.Step(5f);
        progressBar.FillProgressBar(0f, 0f, false);
        Frames(30);
        // After 30 frames the fill is partway; hiding freezes it at that value and hides the bar.
        progressBar.HideProgressBar();
        float stopped = fill.fillAmount;
        Frames(100);

        Assert.False(bar.activeSelf);
        Assert.InRange(stopped, 0.01f, 0.4f);
        Assert.Equal(stopped, fill.fillAmount);
    }

    /// <summary>
    /// Zero IDs fall back to the chapter and act of the open scene, C1_A2, while nonzero IDs name
    /// the scenery directly.
    /// </summary>
    [Theory]
    [InlineData(0u, 0u, "C1_A2_Scenario")]
    [InlineData(2u, 3u, "C2_A3_Scenario")]
    public void ScenarioLoaderLoadsTheActsSceneryBesideTheMission(uint chapterID, uint actID, string scenario)
    {
        Open("C1_A2_M3_D1");
        ScenarioLoader loader = EngineHost.Build<ScenarioLoader>("ScenarioLoader", "chapterID", chapterID, "actID", actID);
        EngineHost.Step();
        Assert.Equal(new[] { "C1_A2_M3_D1", scenario }, EngineHost.LoadedScenes);
        // Unloading removes only the scenery and leaves the mission scene loaded.
        loader.UnloadScenario();
        Assert.Equal(new[] { "C1_A2_M3_D1" }, EngineHost.LoadedScenes);
    }

    [Fact]
    public void ScenarioLoaderSkipsSceneryTheLoadingControllerLoaded()
    {
        Player();
        // The expected list holds one scenery scene: the loader adds none beside the one the
        // loading controller already brought in.
        Loading().LoadNextScene("C1_A2_M3_D2");
        EngineHost.Build<ScenarioLoader>("ScenarioLoader");
        EngineHost.Step();
        Assert.Equal(new[] { "C1_A2_M3_D2", "C1_A2_Scenario" }, EngineHost.LoadedScenes);
    }
}
