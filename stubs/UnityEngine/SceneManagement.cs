// Stand-in for Unity's engine API: SceneManager. Scenes are not files: LoadScene destroys the roots not kept by DontDestroyOnLoad
// (at the end of the frame, as Unity) and calls SceneManager.sceneBuilder, which the start program sets to build the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
        public GameObject[] GetRootGameObjects() { return EngineLoop.Roots.ToArray(); }
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { m_Name = "" };
        // Set by the start program: builds the objects of the named scene (called after the old scene's roots are gone).
        public static Action<string> sceneBuilder;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.s_PendingScene = sceneName;
            EngineLoop.s_PendingSceneOp = op;
            return op;
        }
        internal static void Loaded(string name)
        {
            s_Active = new Scene { m_Name = name };
            if (sceneBuilder != null) sceneBuilder(name);
            if (sceneLoaded != null) sceneLoaded(s_Active, LoadSceneMode.Single);
        }
        // The first scene: built at once, no roots destroyed.
        public static void StartWith(string name) { Loaded(name); }
    }
}
