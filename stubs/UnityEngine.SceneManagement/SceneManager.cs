// Stand-in for Unity's scene manager: scene switches happen at the end of the frame (EngineLoop),
// the active scene takes the new name and sceneLoaded lets the host build the scene's objects.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get { return Array.IndexOf(EngineLoop.BuildList, name); } }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { if (InBuild(sceneName)) EngineLoop.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.LoadScene(EngineLoop.BuildList[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!InBuild(sceneName)) return null;
            EngineLoop.pendingOperation = new AsyncOperation { scene = sceneName };
            return EngineLoop.pendingOperation;
        }

        // A scene not in the build list is not loaded: the error is logged and nothing happens.
        static bool InBuild(string sceneName)
        {
            if (Array.IndexOf(EngineLoop.BuildList, sceneName) >= 0) return true;
            EngineLoop.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void SetActive(string name) { active = new Scene { name = name }; }
        internal static void RaiseLoaded() { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
        internal static void ResetState() { active = new Scene { name = "" }; sceneLoaded = null; }
    }
}
