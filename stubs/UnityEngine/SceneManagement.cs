// Stand-in for the Unity engine, which is not on these machines: scenes. The build's scene list
// is given by the host (SetBuildScenes, the stand-in's own); loading a scene destroys the current
// one's objects, makes the named scene active and raises sceneLoaded, where the host builds it.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static string[] buildScenes = new string[0];
        private static Scene activeScene;

        public static event Action<Scene> sceneLoaded;

        public static void SetBuildScenes(params string[] sceneNames)
        {
            buildScenes = sceneNames;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            int buildIndex = Array.IndexOf(buildScenes, sceneName);
            if (buildIndex < 0)
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build's scene list");
            }
            Engine.Unload();
            activeScene = new Scene { name = sceneName, buildIndex = buildIndex };
            sceneLoaded?.Invoke(activeScene);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            buildScenes = new string[0];
            activeScene = default;
        }
    }
}
