// Stand-in for Unity (UnityEngine.PlayerPrefs): kept in a file in Application.persistentDataPath,
// written on each Set, so that settings survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// The store holds strings and ints only, whereas Unity's PlayerPrefs also keeps floats
        /// through SetFloat and GetFloat.
        /// </summary>
        class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;
        static string storePath;

        static Store Current()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (path != storePath)
            {
                storePath = path;
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
            }
            return store;
        }

        static void Save()
        {
            // Overwritten in place rather than emptied first, which many file systems flush at once.
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(store);
            using (FileStream file = new FileStream(storePath, FileMode.OpenOrCreate))
            {
                file.Write(bytes, 0, bytes.Length);
                file.SetLength(bytes.Length);
            }
        }

        public static string GetString(string key)
        {
            return Current().Strings.TryGetValue(key, out string value) ? value : "";
        }

        public static int GetInt(string key)
        {
            return Current().Ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            Current().Ints.Remove(key);
            store.Strings[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Current().Strings.Remove(key);
            store.Ints[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Current().Strings.ContainsKey(key) || store.Ints.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Current().Strings.Clear();
            store.Ints.Clear();
            Save();
        }
    }
}
