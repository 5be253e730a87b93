using Renrebex.Text.Localization;
using UnityEngine;

namespace Renrebex.UI {
    /// <summary>Shows a localized text in the Text beside it.</summary>
    public class Localizer : MonoBehaviour {
        public void Localize(string key, params object[] args) {
            GetComponent<UnityEngine.UI.Text>().text = L10n.LocalizationManagerInstance.GetText(key, args);
        }
    }
}
