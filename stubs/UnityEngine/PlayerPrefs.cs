// Stand-in for Unity's UnityEngine.PlayerPrefs: int, float and string values by key, kept in
// <Application.persistentDataPath>/PlayerPrefs.json (System.Text.Json). Every Set/Delete writes the
// file; it is read again when the data path changes or after EngineHost.Reset. A key holds one value
// of one type; Get of another type gives the default, as in Unity.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private const string mFileName = "PlayerPrefs.json";

        private static readonly JsonSerializerOptions mJsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        private static Store mStore;
        private static string mLoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(EngineHost.PersistentDataPath, mFileName); }
        }

        private static Store Current
        {
            get
            {
                string path = FilePath;
                if (mStore == null || mLoadedFrom != path)
                {
                    mStore = Load(path);
                    mLoadedFrom = path;
                }
                return mStore;
            }
        }

        private static Store Load(string path)
        {
            if (!File.Exists(path))
            {
                return new Store();
            }
            try
            {
                Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), mJsonOptions) ?? new Store();
                store.Ints = store.Ints ?? new Dictionary<string, int>();
                store.Floats = store.Floats ?? new Dictionary<string, float>();
                store.Strings = store.Strings ?? new Dictionary<string, string>();
                return store;
            }
            catch (JsonException)
            {
                // Unity keeps no such file. Here a store that fails to parse is replaced by an
                // empty one, and the next Set or DeleteKey writes that empty store over the old
                // file.
                Debug.LogWarning("PlayerPrefs: " + path + " is not readable; starting empty.");
                return new Store();
            }
        }

        /// <summary>Writes the whole store (to a temporary file first, then moved over the old one).</summary>
        private static void Write()
        {
            Store store = Current;
            string path = mLoadedFrom;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temporary = path + ".tmp";
            File.WriteAllText(temporary, JsonSerializer.Serialize(store, mJsonOptions));
            File.Move(temporary, path, true);
        }

        private static void Remove(Store store, string key)
        {
            store.Ints.Remove(key);
            store.Floats.Remove(key);
            store.Strings.Remove(key);
        }

        #region Unity API

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Current.Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store store = Current;
            Remove(store, key);
            store.Ints[key] = value;
            Write();
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return Current.Floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Store store = Current;
            Remove(store, key);
            store.Floats[key] = value;
            Write();
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Current.Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Store store = Current;
            Remove(store, key);
            store.Strings[key] = value ?? "";
            Write();
        }

        public static bool HasKey(string key)
        {
            Store store = Current;
            return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(Current, key);
            Write();
        }

        /// <summary>Writes the file (every change already does).</summary>
        public static void Save()
        {
            Write();
        }

        #endregion

        /// <summary>Forgets the values read, so the next call reads the file again (EngineHost.Reset).</summary>
        internal static void ResetCache()
        {
            mStore = null;
            mLoadedFrom = null;
        }
    }
}
