// Stand-in for the game engine's platform services (UnityEngine): resources read from the
// Resources folder beside the assembly, PlayerPrefs kept in a file, and the Application facts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Resources {
        /// <summary>Loads a text asset from Resources/PATH.txt beside the assembly; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Any type other than TextAsset gives null here, unlike Unity, which also loads
            // sprites, prefabs and other asset types from Resources.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) {
                return null;
            }
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }

    public static class PlayerPrefs {
        private static Dictionary<string, int> values;

        private static string FilePath {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, int> Values {
            get {
                if (values == null) {
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            // Set values stay in memory until Save runs; Unity also writes PlayerPrefs out when
            // the application quits, which this stub never does.
            Values[key] = value;
        }

        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() {
            Values.Clear();
            Save();
        }
    }

    public static class Application {
        /// <summary>The folder named by BSB_PERSISTENT_DATA_PATH, else PersistentData under the working directory.</summary>
        public static string persistentDataPath {
            get {
                return Environment.GetEnvironmentVariable("BSB_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
            }
        }

        /// <summary>
        /// The language of this machine's locale setting (LC_ALL, LC_MESSAGES or LANG, such as
        /// de_DE.UTF-8); Unknown where it names none.
        /// </summary>
        public static SystemLanguage systemLanguage {
            get {
                string locale = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }
                    .Select(Environment.GetEnvironmentVariable).FirstOrDefault(value => !string.IsNullOrEmpty(value)) ?? "";
                SystemLanguage language;
                try {
                    CultureInfo culture = new CultureInfo(locale.Split('.', '@')[0].Replace('_', '-'));
                    while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture) {
                        culture = culture.Parent;
                    }
                    return Enum.TryParse(culture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
                } catch (CultureNotFoundException) {
                    return SystemLanguage.Unknown;
                }
            }
        }
    }

    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }
}
