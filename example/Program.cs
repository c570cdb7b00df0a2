// The host's part of the start: it builds the title scene's objects as the scene holds them, runs
// frames, and turns each line of standard input into one tap. Each scene that loads gets its objects,
// and the active and loaded scenes are printed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

EngineHost.Reset("Title");
EngineHost.Build<PlayerLevelController>("PlayerLevelController");
EngineHost.Build<DevDebugger>("DevDebugger", "canCheat", false);
EngineHost.Build<FXLoadingAnimationController>("FXLoadingAnimation").gameObject.AddComponent<Animator>();
LoadLevelClickScreen title = EngineHost.Build<LoadLevelClickScreen>("LoadLevelClickScreen");
EngineHost.Step();
// The title's intro has ended.
title.SetCanLoad(true);
string scene = SceneManager.GetActiveScene().name;
Console.WriteLine("Active scene: " + scene + ". Tap to start.");

while (Console.ReadLine() != null)
{
    EngineHost.Tap();
    if (SceneManager.GetActiveScene().name == scene)
        continue;
    scene = SceneManager.GetActiveScene().name;
    // A mission scene holds a ScenarioLoader.
    if (PlayerLevelController.instance.GetCurrentChapter() > 0)
        EngineHost.Build<ScenarioLoader>("ScenarioLoader");
    EngineHost.Step();
    Console.WriteLine("Active scene: " + scene + "; loaded: " + string.Join(", ", EngineHost.LoadedScenes));
}
