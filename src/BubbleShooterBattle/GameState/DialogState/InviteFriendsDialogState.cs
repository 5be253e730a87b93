/*
 * The invite-friends dialog's state, bound to InviteFriendsDialogController; its DialogName is
 * what Host's status line prints. The invite action calls the social manager's invite and then
 * closes the dialog; every other action goes to the common dialog state.
 */
using Renrebex.BubbleShooterBattle.Controller.Dialog;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    public class InviteFriendsDialogState : CommonDialogState<InviteFriendsDialogController> {
        public InviteFriendsDialogState(BsbDialogStateManager stateManager) : base(stateManager) {
        }

        public override string DialogName {
            get { return "InviteFriendsDialog"; }
        }

        /// <summary>Invite sends the Facebook invite and closes; back and close close.</summary>
        public override void OnAction(DialogAction dialogAction, object data) {
            if (dialogAction == DialogAction.InviteFriends) {
                Main.Instance.SocialManager.InviteFacebookFriends();
                ChangeState(null);
            } else {
                base.OnAction(dialogAction, data);
            }
        }
    }
}
