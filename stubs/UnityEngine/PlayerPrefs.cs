// Plain stand-in for Unity's PlayerPrefs, written from the game's calls (not the vendor's code): values kept in memory,
// loaded lazily from <Folder>/playerprefs.json, written there by Save. Host-only API: Folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string d && d.Length > 0
            ? d
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zombie-arena");
        static Dictionary<string, int> values;

        // Setting it drops what is in memory; the next read loads that folder's file.
        public static string Folder
        {
            get => folder;
            set { folder = value; values = null; }
        }

        static string FilePath => Path.Combine(folder, "playerprefs.json");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
