/*
 * Fills the rank screen's list whenever the rank state is entered, one row a rank from
 * BubbleShooterBattleData.Ranks, walked from the last entry to the first. It registers itself as
 * RankState's screen on Awake and clears that on destroy, and it exposes its two splitter sprites.
 */
using System.Collections.Generic;
using Core.Import.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.Controller.Live.Services;
using Renrebex.BubbleShooterBattle.Controller.UI.Cell;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.UI;
using UnityEngine;
using Rank = Core.Import.BubbleShooterBattle.BubbleShooterBattleData.Rank;

namespace Renrebex.BubbleShooterBattle.Controller.Ui {
    /// <summary>The rank screen: a list with a cell a rank, highest first.</summary>
    public class RankUiController : StateControllerUiBehaviour {
        [SerializeField]
        private ScrollViewController ScrollViewController;
        [SerializeField]
        private Sprite SectionSplitter;
        [SerializeField]
        private Sprite RankSplitter;

        public Sprite GetSectionSplitter() {
            return SectionSplitter;
        }

        public Sprite GetRankSplitter() {
            return RankSplitter;
        }

        /// <summary>
        /// Fills the list: the top cell has no splitter, a cell whose rank above starts a new
        /// section gets the section splitter, and the local user's rank shines.
        /// </summary>
        public override void OnStateEnter(BaseGameState previousState, object data) {
            Rank[] ranks = BubbleShooterBattleData.Ranks;
            // Used below to mark the row of the local user's rank to shine.
            Rank localRank = RankHelper.GetRank(Main.Instance.GlobalOptions.LocalUser.BattlePoints).Rank;
            List<AbstractCellData> rows = new List<AbstractCellData>();
            for (int i = ranks.Length - 1; i >= 0; i--) {
                bool firstCell = i == ranks.Length - 1;
                // Example with sections A, A, B at indices 0 to 2: index 2 is the first cell and
                // gets no splitter; index 1 gets the section splitter because the rank above is in
                // B; index 0 gets none.
                bool sectionSplitter = !firstCell && ranks[i + 1].SectionNameKey != ranks[i].SectionNameKey;
                rows.Add(new RankCellData(new RankHelper.RankInfo(ranks[i]), firstCell, sectionSplitter) { Shine = ranks[i] == localRank });
            }
            ScrollViewController.SetRows(rows);
        }

        public override void OnStatePreExit(BaseGameState nextState, object data) {
        }

        public override void OnStateUpdate() {
        }

        protected override void Awake() {
            base.Awake();
            // Main.Instance must already be set when this wakes, since the registration goes
            // through it.
            Main.Instance.GameStateManager.RankState.UiController = this;
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            Main.Instance.GameStateManager.RankState.UiController = null;
        }
    }
}
