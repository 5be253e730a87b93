/*
 * Fills one row of the rank list from RankCellData: the rank icon, the bonus text, the localized
 * rank name, and a splitter line showing a point threshold. Flags in the cell data hide the
 * splitter on the first row, or draw it either as a thicker section splitter or as an indented
 * rank splitter. They also choose whether the row shines and which glow colour its name gets.
 */
using UnityEngine;
using Renrebex.UI;
using UnityEngine.UI;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Rank = Core.Import.BubbleShooterBattle.BubbleShooterBattleData.Rank;
using Renrebex.BubbleShooterBattle.Controller.Live.Services;

namespace Renrebex.BubbleShooterBattle.Controller.UI.Cell {
	// Renrebex.Text (localization) would hide the UI text type here.
	using Text = UnityEngine.UI.Text;

	public class RankCellController : AbstractCellController {

		[SerializeField]
		private Text RankSplitterText;
		[SerializeField]
		private Text SectionBonusText;
		[SerializeField]
		private Image SplitterImage;
		[SerializeField]
		private RectTransform ShineRectTransform;
		[SerializeField]
		private Localizer SectionNameLocalizer;
		[SerializeField]
		private RankIconController RankIconController;
		[SerializeField]
		private Glow RankNameGlow;

		[SerializeField]
		private Animator DiamondPulsate;

		private readonly Color CurrentRankColor = new Color32(255, 247, 137, 50);
		private readonly Color DefaultRankColor = new Color32(14, 117, 221, 50);

		internal override void UpdateCell(AbstractCellData data) {
			base.UpdateCell(data);
			var rankUiController = Main.Instance.GameStateManager.RankState.UiController;
			// The data must be a RankCellData. Any other type leaves rankCellData null, and the
			// next line throws.
			var rankCellData = data as RankCellData;
			var rankInfo = rankCellData.RankInfo;

			var rank = rankInfo.Rank;
			RankIconController.SetIcon(rank);

			SectionBonusText.text = string.Format("+{0}", RankHelper.GetNewRankBonus(rank));

			SectionNameLocalizer.Localize(RankHelper.GetRankLocalizationKey(rank), RankHelper.GetRankLocalizationParam(rank));
			// Shows one more than the value GetToBattlePoints returns, so 99 is shown as "100".
			RankSplitterText.text = (RankHelper.GetToBattlePoints(rank) + 1).ToString();
			if (rankCellData.FirstCell) {
				SplitterImage.gameObject.SetActive(false);
				RankSplitterText.gameObject.SetActive(false);
			} else {
				Sprite sprite;
				if (rankCellData.SectionSplitter) {
					sprite = rankUiController.GetSectionSplitter();
					SplitterImage.rectTransform.sizeDelta = new Vector2(0, 8);
					SplitterImage.rectTransform.offsetMin = new Vector2(0, SplitterImage.rectTransform.offsetMin.y);
				} else {
					sprite = rankUiController.GetRankSplitter();
					SplitterImage.rectTransform.sizeDelta = new Vector2(0, 4);
					// Moves the line's left edge past the threshold text by 17 units per character
					// plus 44. For "100" that is 3 * 17 + 44 = 95.
					SplitterImage.rectTransform.offsetMin = new Vector2(RankSplitterText.text.Length * 17 + 44, SplitterImage.rectTransform.offsetMin.y);
				}
				SplitterImage.sprite = sprite;
				SplitterImage.gameObject.SetActive(true);
				RankSplitterText.gameObject.SetActive(true);
			}

			if (rankCellData.Shine) {
				ShineRectTransform.gameObject.SetActive(true);
				RankNameGlow.effectColor = CurrentRankColor;
			} else {
				ShineRectTransform.gameObject.SetActive(false);
				RankNameGlow.effectColor = DefaultRankColor;
			}
		}

		public void PulsateDiamond(bool pulsate) {
			DiamondPulsate.SetBool("pulsate", pulsate);
		}
	}

	public class RankCellData : AbstractCellData {
		public RankHelper.RankInfo RankInfo;
		public bool FirstCell;
		public bool SectionSplitter;
		public bool Shine;

		/// <summary>
		/// The constructor does not set Shine, so it starts false. Callers set it separately for
		/// the row that should shine.
		/// </summary>
		public RankCellData(RankHelper.RankInfo rankInfo, bool firstCell, bool sectionSplitter) {
			RankInfo = rankInfo;
			FirstCell = firstCell;
			SectionSplitter = sectionSplitter;
		}
	}
}
