// Stand-in for the Unity engine's scene manager: scenes are names; loading one alone destroys the
// objects of the scenes before it, except those kept with DontDestroyOnLoad. Not the engine itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<string> loaded = new List<string>();

        public static Scene GetActiveScene() => new Scene { name = loaded.FirstOrDefault() ?? "" };

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                Destroy(g => g.scene != "DontDestroyOnLoad");
                loaded.Clear();
            }
            loaded.Add(sceneName);
        }

        public static void UnloadScene(string sceneName)
        {
            Destroy(g => g.scene == sceneName);
            loaded.Remove(sceneName);
        }

        static void Destroy(System.Func<GameObject, bool> which)
        {
            foreach (GameObject g in GameObject.all.Where(which).ToList())
                Object.Destroy(g);
        }
    }
}
