// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads one of the scenes the host
// registered (EngineHost.RegisterScene). A load asked for by the game runs at the start of the next
// frame: every object not kept by DontDestroyOnLoad is destroyed, then the scene's builder runs.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            SceneRegistry.Entry scene = SceneRegistry.FindToLoad(sceneName);
            if (scene != null)
            {
                SceneRegistry.Enqueue(scene, false);
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            SceneRegistry.Entry scene = SceneRegistry.Find(sceneBuildIndex);
            if (scene == null)
            {
                Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + sceneBuildIndex);
                return;
            }
            SceneRegistry.Enqueue(scene, false);
        }

        /// <summary>The scene loaded last without additive loading (the default Scene before any load).</summary>
        public static Scene GetActiveScene()
        {
            return SceneRegistry.LoadedCount > 0 ? SceneRegistry.SceneAt(0) : new Scene();
        }

        /// <summary>The loaded scenes: 0 is the active one, then the additive ones in load order.</summary>
        public static Scene GetSceneAt(int index)
        {
            return SceneRegistry.SceneAt(index);
        }
    }
}
