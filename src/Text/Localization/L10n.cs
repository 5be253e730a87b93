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
    }
}
