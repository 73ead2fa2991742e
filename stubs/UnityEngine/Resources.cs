// Stand-in for Unity's UnityEngine.Resources: assets under the Resources folder beside the game's
// assembly (AppContext.BaseDirectory/Resources). A TextAsset (and the untyped Load) reads
// <path>.json or <path>.txt; another asset type gives a blank placeholder named after the file when a
// file <path>.* exists (the same object on every load). Nothing found: a real C# null, so ?? works.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] mTextExtensions = { ".json", ".txt" };
        private static readonly Dictionary<string, Object> mPlaceholders = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string fileName = Path.GetFileName(basePath);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in mTextExtensions)
                {
                    if (File.Exists(basePath + extension))
                    {
                        TextAsset text = new TextAsset(File.ReadAllText(basePath + extension));
                        text.name = fileName;
                        return text;
                    }
                }
                if (systemTypeInstance == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(GameObject) || systemTypeInstance.IsAbstract)
            {
                return null;
            }
            string directory = Path.GetDirectoryName(basePath);
            if (!Directory.Exists(directory) || Directory.GetFiles(directory, fileName + ".*").Length == 0)
            {
                return null;
            }
            string key = systemTypeInstance.FullName + "|" + path;
            Object placeholder;
            if (!mPlaceholders.TryGetValue(key, out placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
                placeholder.name = fileName;
                mPlaceholders[key] = placeholder;
            }
            return placeholder;
        }

        internal static void ClearCache()
        {
            mPlaceholders.Clear();
        }
    }
}
