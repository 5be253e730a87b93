using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.Text.Localization {
    public static class L10n {
        public static readonly LocalizationManager LocalizationManagerInstance = new LocalizationManager();
    }

    public class LocalizationManager {
        /// <summary>The language in use, which follows the system language, with its name.</summary>
        public KeyValuePair<SystemLanguage, string> Language {
            get {
                SystemLanguage language = Application.systemLanguage;
                return new KeyValuePair<SystemLanguage, string>(language, language.ToString());
            }
        }

        /// <summary>
        /// The text for the key from the key=value strings of the language in use, else of English,
        /// formatted with the arguments; the key itself where it has no text.
        /// </summary>
        public string GetText(string key, params object[] args) {
            TextAsset strings = Resources.Load<TextAsset>("Localization/" + Language.Value) ?? Resources.Load<TextAsset>("Localization/English");
            foreach (string line in strings.text.Split('\n')) {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == key) {
                    return string.Format(pair[1].Trim(), args);
                }
            }
            return key;
        }
    }
}
