/*
 * Wires an invite button and a close button to their dialog actions when it wakes; both are
 * serialized fields that must be set before Awake.
 */
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.UI;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Dialog {
    /// <summary>A dialog with an invite button and a close button.</summary>
    public class InviteFriendsDialogController : DialogController {
        [SerializeField]
        private DialogActionButton InviteButton;
        [SerializeField]
        private DialogActionButton CloseButton;

        protected override void Awake() {
            base.Awake();
            InviteButton.RegisterClick(DialogAction.InviteFriends);
            CloseButton.RegisterClick(DialogAction.Close);
        }
    }
}
