// Part of the Unity stand-in's engine core (no Unity counterpart): the scenes the host registers (a
// builder per name and build index), the loaded ones, and the loads the game asks for, which run at
// the start of the next frame (a single load first destroys every object not kept by
// DontDestroyOnLoad). An additive load queued behind a single load runs one frame after it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class SceneRegistry
    {
        internal sealed class Entry
        {
            public string Name;
            public int BuildIndex;
            public Action Build;
        }

        private sealed class Request
        {
            public Entry Scene;
            public bool Additive;
            public AsyncOperation Operation;
        }

        private static readonly List<Entry> mRegistered = new List<Entry>();
        private static readonly List<Entry> mLoaded = new List<Entry>();
        private static readonly List<Request> mRequests = new List<Request>();

        internal static void Register(string name, int buildIndex, Action build)
        {
            mRegistered.RemoveAll(e => e.Name == name || e.BuildIndex == buildIndex);
            mRegistered.Add(new Entry { Name = name, BuildIndex = buildIndex, Build = build });
        }

        /// <summary>The scene registered under that name, or whose path is nameOrPath; null if none.</summary>
        internal static Entry Find(string nameOrPath)
        {
            foreach (Entry entry in mRegistered)
            {
                if (entry.Name == nameOrPath || PathOf(entry.Name) == nameOrPath)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>As Find; a name that is not registered logs Unity's load error and gives null.</summary>
        internal static Entry FindToLoad(string name)
        {
            Entry scene = Find(name);
            if (scene == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            }
            return scene;
        }

        internal static Entry Find(int buildIndex)
        {
            foreach (Entry entry in mRegistered)
            {
                if (entry.BuildIndex == buildIndex)
                {
                    return entry;
                }
            }
            return null;
        }

        internal static string PathOf(string name)
        {
            return "Assets/Scenes/" + name + ".unity";
        }

        internal static int LoadedCount
        {
            get { return mLoaded.Count; }
        }

        internal static Scene SceneAt(int index)
        {
            if (index < 0 || index >= mLoaded.Count)
            {
                throw new ArgumentException("Invalid scene index " + index);
            }
            return new Scene(mLoaded[index].Name, mLoaded[index].BuildIndex);
        }

        /// <summary>Queues a load for the start of the next frame.</summary>
        internal static AsyncOperation Enqueue(Entry scene, bool additive)
        {
            Request request = new Request { Scene = scene, Additive = additive, Operation = new AsyncOperation() };
            mRequests.Add(request);
            return request.Operation;
        }

        /// <summary>Frame start: runs the queued loads in order, stopping after a single load.</summary>
        internal static void RunRequests()
        {
            while (mRequests.Count > 0)
            {
                Request request = mRequests[0];
                mRequests.RemoveAt(0);
                LoadNow(request.Scene, request.Additive);
                request.Operation.isDone = true;
                if (!request.Additive)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Loads now: a single load destroys every object not kept (prefabs survive), then the builder
        /// runs with Awake/OnEnable held back until it returns, as when Unity deserializes a scene.
        /// </summary>
        internal static void LoadNow(Entry scene, bool additive)
        {
            if (!additive)
            {
                Registry.DestroyRoots(false);
                mLoaded.Clear();
            }
            mLoaded.Add(scene);
            Registry.BeginHold();
            try
            {
                if (scene.Build != null)
                {
                    scene.Build();
                }
            }
            finally
            {
                Registry.EndHold();
                Registry.Compact();
            }
        }

        /// <summary>Forgets loaded scenes and queued loads (the registrations stay).</summary>
        internal static void Reset()
        {
            mLoaded.Clear();
            mRequests.Clear();
        }
    }
}
