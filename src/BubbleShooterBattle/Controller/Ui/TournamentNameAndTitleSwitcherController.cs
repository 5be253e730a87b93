/*
 * Repositions a tournament's name and title for every language outside a fixed set of six, giving
 * the name a set width, giving both texts set heights and swapping their text alignments. The
 * adjustment runs in Awake and again each time the application resumes from pause. A flag makes
 * the alignment swap happen only once.
 */
namespace Renrebex.BubbleShooterBattle.Controller.Ui {

    using Renrebex.Text.Localization;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Handles switching of a tournament's name and title positions
    /// based on selected language.
    /// </summary>
    public class TournamentNameAndTitleSwitcherController : UIBehaviour {

        /// <summary>
        /// Width and anchored y positions used only for languages outside the list below.
        /// </summary>
        private const float NameWidth = 392f;
        private const float NameY = -93f;
        private const float TitleY = -28f;

        [SerializeField] private RectTransform TournamentNameRectTransform;
        [SerializeField] private RectTransform TournamentTitleRectTransform;

        private bool AlignmentsSwapped;

        private void SetLanguageDifferences() {
            SystemLanguage language = L10n.LocalizationManagerInstance.Language.Key;

            // These six languages keep the layout as it was authored; nothing is changed for them.
            if (language == SystemLanguage.English ||
                language == SystemLanguage.Chinese ||
                language == SystemLanguage.Japanese ||
                language == SystemLanguage.Korean ||
                language == SystemLanguage.German ||
                language == SystemLanguage.Turkish) {
                return;
            }

            // Width and positions are set to absolute values, so running this again on resume
            // gives the same result.
            TournamentNameRectTransform.sizeDelta = new Vector2(NameWidth, TournamentNameRectTransform.sizeDelta.y);
            TournamentNameRectTransform.anchoredPosition = new Vector2(TournamentNameRectTransform.anchoredPosition.x, NameY);
            TournamentTitleRectTransform.anchoredPosition = new Vector2(TournamentTitleRectTransform.anchoredPosition.x, TitleY);

            // Both rect transforms must carry a Text component for the alignment swap to work.
            Text name = TournamentNameRectTransform.GetComponent<Text>();
            Text title = TournamentTitleRectTransform.GetComponent<Text>();

            // The two alignments are swapped once only, so a later call (on resume) keeps the
            // layout that the first one made.
            if (!AlignmentsSwapped) {
                TextAnchor alignment = name.alignment;
                name.alignment = title.alignment;
                title.alignment = alignment;
                AlignmentsSwapped = true;
            }
        }

        protected override void Awake() {
            base.Awake();

            SetLanguageDifferences();
        }

        /// <summary>
        /// Unity passes false on resume, and the current language is then read again and applied.
        /// </summary>
        private void OnApplicationPause(bool paused) {
            if (!paused) {
                SetLanguageDifferences();
            }
        }
    }
}
