// Stand-in for Unity's UnityEngine.Application: the data folder and network state the host set
// (EngineHost.PersistentDataPath / InternetReachability), OpenURL printed through the log sink, Quit
// (sets EngineHost.QuitRequested and sends OnApplicationQuit), CaptureScreenshot (a blank PNG) and
// the old scene-loading calls.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>EngineHost.PersistentDataPath (the folder is created when missing).</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = EngineHost.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return EngineHost.InternetReachability; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>Prints "OpenURL: url" through EngineHost.LogSink; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            EngineHost.Log("OpenURL: " + url);
        }

        /// <summary>Writes a blank PNG at once, as a phone does: a relative name goes to persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }

        /// <summary>Sets EngineHost.QuitRequested and sends OnApplicationQuit (once); the host ends its run.</summary>
        public static void Quit()
        {
            if (EngineHost.QuitRequested)
            {
                return;
            }
            EngineHost.QuitRequested = true;
            EngineHost.SendToActive(m => m.OnApplicationQuit);
        }

        /// <summary>Loads the scene at the start of the next frame (as SceneManager.LoadScene).</summary>
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>Adds the scene (builds it without destroying anything) on a later frame; the operation is then done.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            SceneRegistry.Entry scene = SceneRegistry.FindToLoad(levelName);
            return scene == null ? null : SceneRegistry.Enqueue(scene, true);
        }
    }
}
