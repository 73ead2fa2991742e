// Part of the Unity stand-in (no Unity counterpart): what the Unity player does, as an API for the
// host and the tests. Scenes are builders registered by name and build index; Frame() runs one frame:
//   1. the clock advances (Time.deltaTime = FixedStep * Time.timeScale);
//   2. scene loads the game asked for (SceneManager.LoadScene, Application.LoadLevel/...Async) run;
//   3. Start for scripts that are enabled on active objects and have not started;
//   4. FixedUpdate (once per frame), 5. Update, 6. due Invoke calls, 7. due coroutines,
//   8. LateUpdate, 9. FrameTick, 10. coroutines waiting for WaitForEndOfFrame,
//   11. objects passed to Destroy are destroyed, 12. one-frame input (key/button/mouse downs,
//       touches) is cleared.
// A message or coroutine that throws is logged (LogSink) and the frame goes on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static string mPersistentDataPath = DefaultPersistentDataPath();

        /// <summary>Seconds of one frame before Time.timeScale (default 1/30 s).</summary>
        public static float FixedStep { get; set; } = 1f / 30f;

        /// <summary>Where Debug output goes (default: a line on Console.Out).</summary>
        public static Action<string> LogSink { get; set; } = DefaultLogSink;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Application.persistentDataPath (default: a folder under the temp directory); PlayerPrefs live there.</summary>
        public static string PersistentDataPath
        {
            get { return mPersistentDataPath; }
            set { mPersistentDataPath = value; }
        }

        /// <summary>Application.internetReachability (default NotReachable).</summary>
        public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.NotReachable;

        /// <summary>SystemInfo.deviceType (default Handheld).</summary>
        public static DeviceType DeviceType { get; set; } = DeviceType.Handheld;

        /// <summary>Raised once per frame after LateUpdate with the frame's scaled delta time (engine components time themselves by it).</summary>
        internal static event Action<float> FrameTick;

        #region Scenes

        /// <summary>Registers a scene: build creates its objects (Awake/OnEnable come after build returns).</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            SceneRegistry.Register(name, buildIndex, build);
        }

        /// <summary>Loads the scene now (not at the next frame): destroys all objects not kept by DontDestroyOnLoad, then builds it.</summary>
        public static void LoadScene(int buildIndex)
        {
            SceneRegistry.Entry scene = SceneRegistry.Find(buildIndex);
            if (scene == null)
            {
                throw new ArgumentException("No scene registered with build index " + buildIndex + ".");
            }
            SceneRegistry.LoadNow(scene, false);
        }

        /// <summary>
        /// Makes root a prefab: it and its children are never active (no messages, not found by Find,
        /// FindObjectOfType or FindAll) and survive scene loads; Instantiate makes live copies of it.
        /// </summary>
        public static void MakePrefab(GameObject root)
        {
            root.mIsPrefab = true;
            Registry.PropagateActivation(root);
        }

        #endregion

        #region Frames

        /// <summary>Runs one frame (see the file header for the order).</summary>
        public static void Frame()
        {
            Time.Advance(FixedStep);
            SceneRegistry.RunRequests();
            Registry.Compact();
            RunStart();
            RunMessage(m => m.FixedUpdate);
            RunMessage(m => m.Update);
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines(false);
            RunMessage(m => m.LateUpdate);
            RaiseFrameTick();
            Scheduler.RunCoroutines(true);
            Registry.ProcessDestroyQueue();
            Registry.Compact();
            Scheduler.Compact();
            Input.EndFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        /// <summary>Start for every script whose OnEnable was sent and that has not started (also those created meanwhile).</summary>
        private static void RunStart()
        {
            List<MonoBehaviour> behaviours = Registry.Behaviours;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour behaviour = behaviours[i];
                if (behaviour.mStarted || behaviour.mDestroyed || !behaviour.mEnableSent)
                {
                    continue;
                }
                behaviour.mStarted = true;
                System.Collections.IEnumerator routine = MessageTable.Call(behaviour, behaviour.Messages.Start) as System.Collections.IEnumerator;
                if (routine != null)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
        }

        /// <summary>Sends a per-frame message to the started scripts that are enabled on active objects.</summary>
        private static void RunMessage(Func<MessageTable, System.Reflection.MethodInfo> select)
        {
            List<MonoBehaviour> behaviours = Registry.Behaviours;
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour behaviour = behaviours[i];
                if (!behaviour.mStarted || behaviour.mDestroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo method = select(behaviour.Messages);
                if (method != null && behaviour.isActiveAndEnabled)
                {
                    MessageTable.Call(behaviour, method);
                }
            }
        }

        /// <summary>Subscribes or unsubscribes a component's per-frame handler once; listening keeps which.</summary>
        internal static void Listen(ref bool listening, bool on, Action<float> handler)
        {
            if (on == listening)
            {
                return;
            }
            listening = on;
            if (on)
            {
                FrameTick += handler;
            }
            else
            {
                FrameTick -= handler;
            }
        }

        private static void RaiseFrameTick()
        {
            Action<float> tick = FrameTick;
            if (tick == null)
            {
                return;
            }
            foreach (Action<float> handler in tick.GetInvocationList())
            {
                try
                {
                    handler(Time.deltaTime);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        #endregion

        #region Queries and application events

        /// <summary>Live components of type t (or deriving from it) on active objects, in creation order.</summary>
        public static IReadOnlyList<Component> FindAll(Type t)
        {
            return Registry.FindAll(t, false);
        }

        /// <summary>As FindAll(t), with components on inactive objects too when includeInactive (never prefabs).</summary>
        public static IReadOnlyList<Component> FindAll(Type t, bool includeInactive)
        {
            return Registry.FindAll(t, includeInactive);
        }

        /// <summary>Sends OnApplicationPause(paused) to the scripts on active objects.</summary>
        public static void ApplicationPause(bool paused)
        {
            SendToActive(m => m.OnApplicationPause, paused);
        }

        internal static void SendToActive(Func<MessageTable, System.Reflection.MethodInfo> select, params object[] arguments)
        {
            foreach (MonoBehaviour behaviour in Registry.Behaviours.ToArray())
            {
                System.Reflection.MethodInfo method = select(behaviour.Messages);
                if (method != null && behaviour.mAwoken && !behaviour.mDestroyed && behaviour.gameObject.activeInHierarchy)
                {
                    MessageTable.Call(behaviour, method, arguments);
                }
            }
        }

        /// <summary>
        /// For tests: destroys every object (DontDestroyOnLoad ones and prefabs too, with OnDisable and
        /// OnDestroy), and resets Time, Input, coroutines, invokes, loaded scenes and queued loads,
        /// QuitRequested, RenderSettings and the PlayerPrefs and Resources caches (PlayerPrefs reload
        /// from their file). Registered scenes, LogSink, FixedStep and the host settings stay.
        /// </summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && Registry.GameObjects.Count > 0; pass++)
            {
                Registry.DestroyRoots(true);
                Registry.ProcessDestroyQueue();
                Registry.Compact();
            }
            Registry.Clear();
            Scheduler.Clear();
            SceneRegistry.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.ResetCache();
            Resources.ClearCache();
            RenderSettings.Reset();
            QuitRequested = false;
        }

        #endregion

        internal static void Log(string message)
        {
            Action<string> sink = LogSink;
            if (sink != null)
            {
                sink(message);
            }
        }

        private static void DefaultLogSink(string message)
        {
            Console.Out.WriteLine(message);
        }

        private static string DefaultPersistentDataPath()
        {
            return Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
        }
    }
}
