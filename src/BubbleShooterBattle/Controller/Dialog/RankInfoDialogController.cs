/*
 * Shows one player's rank icon and name. SetData turns the player's battle points into a rank
 * through RankHelper and sets the icon, and the close button is tied to the close action on Awake.
 */
using Renrebex.BubbleShooterBattle.Controller.Live.Services;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Renrebex.BubbleShooterBattle.Controller.Dialog {
    // Renrebex.Text (localization) would hide the UI text type here.
    using Text = UnityEngine.UI.Text;

    /// <summary>Shows a player's rank icon and name.</summary>
    public class RankInfoDialogController : DialogController {
        [SerializeField]
        private RankIconController RankIconController;
        [SerializeField]
        private Text NameText;
        [SerializeField]
        private DialogActionButton CloseButton;

        protected override void Awake() {
            base.Awake();
            CloseButton.RegisterClick(DialogAction.Close);
        }

        /// <summary>
        /// The icon follows the user's BattlePoints at the moment of the call, and the name is
        /// copied as given.
        /// </summary>
        public void SetData(BSBFriendlyUser user) {
            RankIconController.SetIcon(RankHelper.GetRank(user.BattlePoints).Rank);
            NameText.text = user.Name;
        }
    }
}
