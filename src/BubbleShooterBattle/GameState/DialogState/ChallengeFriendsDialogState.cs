/*
 * Runs the challenge-friends dialog as a dialog state. Entering it records the server time as the
 * challenge timestamp. Back, cancel and close dismiss it, and the invite action either opens the
 * invite-friends dialog state or dismisses this one and starts the Facebook invite, depending on a
 * social manager flag.
 */
using Renrebex.BubbleShooterBattle.Controller.Dialog;

/// <summary>
/// Bsb challenge friends dialog state.
/// </summary>
namespace Renrebex.BubbleShooterBattle.GameState.DialogState
{
	/// <summary>
	/// Challenge friends dialog state.
	/// Type param indicates class with dialog controller.
	/// </summary>
	public class ChallengeFriendsDialogState : CommonDialogState<ChallengeFriendsDialogController>
	{
		public ChallengeFriendsDialogState(BsbDialogStateManager stateManager) : base(stateManager)
		{

		}

		public override string DialogName{
			get {
				return "ChallengeFriendsDialog";
			}
		}

		public override void OnEnter (BaseDialogState previousState, object data)
		{
			base.OnEnter (previousState, data);

			//opening this dialog counts as having seen a challenge
			Main.Instance.GlobalOptions.ChallengeFriendsTimestamp = Models.GlobalOptions.ServerTime;
		}

		public override void OnAction(DialogAction dialogAction, object data)
		{
			switch (dialogAction) {
			case DialogAction.BackButton:
			case DialogAction.Cancel:
			case DialogAction.Close:
				ChangeState (null);
				break;
			case DialogAction.InviteFriends:
				// The custom invite flag picks an in-game invite dialog over the Facebook invite.
				if(Main.Instance.SocialManager.IsCustomFBInviteEnabled) {
					ChangeState (new InviteFriendsDialogState (Main.Instance.DialogStateManager));
				}
				else {
					// This dialog is dismissed before the Facebook invite is called.
					ChangeState (null);
					Main.Instance.SocialManager.InviteFacebookFriends ();
				}
				break;
			default:
				base.OnAction (dialogAction, data);
				break;
			}
		}

		public override void OnExit (BaseDialogState nextState, object data)
		{
			base.OnExit (nextState, data);

			// Runs after the base exit logic, so that logic still sees the controller before the
			// reference is dropped.
			DialogController = null;
		}
	}
}
