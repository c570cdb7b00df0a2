using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the game and builds its scene's objects as the scene holds them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Reset("Title");
        PlayerLevelController.artificialIntelligence = 0;
    }

    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    protected static T Ui<T>(Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    protected static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>Reads a private field of the game's object.</summary>
    protected static T Field<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static string TextOf(object target, string field)
    {
        return Field<Text>(target, field).text;
    }

    protected static PlayerLevelController Player()
    {
        return EngineHost.Build<PlayerLevelController>("PlayerLevelController");
    }

    /// <summary>The loading controller as the title scene holds it, kept across loads.</summary>
    protected static FXLoadingAnimationController Loading()
    {
        FXLoadingAnimationController fx = EngineHost.Build<FXLoadingAnimationController>("FXLoadingAnimation");
        fx.gameObject.AddComponent<Animator>();
        return fx;
    }

    protected static MasterController Master(params object[] controllers)
    {
        return EngineHost.Build<MasterController>("MasterController", controllers);
    }
}
