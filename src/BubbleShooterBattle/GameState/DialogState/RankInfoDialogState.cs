/*
 * Drives the rank info dialog. On entry it passes a friendly-user payload to the dialog controller
 * and, when full tracking is on, posts an analytics event labelled by whether that user is the
 * local player. Back and close actions leave the dialog, and other actions fall through to the
 * base state.
 */
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.Models;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState
{
    public class RankInfoDialogState : CommonDialogState<RankInfoDialogController>
    {
        public RankInfoDialogState(BsbDialogStateManager stateManager) : base(stateManager)
        {
            
        }

        public override string DialogName
        {
            get { return "RankInfoDialog"; }
        }
        
        public override void OnEnter(BaseDialogState previousState, object data)
        {
            base.OnEnter(previousState, data);

            // A payload that is not a BSBFriendlyUser becomes null, so SetData is skipped but
            // tracking below still runs.
            BSBFriendlyUser user = data as BSBFriendlyUser;
            
            if (user != null)
            {
                DialogController.SetData(user);
            }

            if (Main.Instance.Tracker.IsTrackAll)
            {
                string userType = "player";
                // A null user is labelled opponent unless LocalUser is also null.
                if (user != Main.Instance.GlobalOptions.LocalUser)
                {
                    userType = "opponent";
                }
                
                Main.Instance.Tracker.PostHit(new Renrebex.Analytics.Google.HitBuilders.EventBuilder("Specials", "Rank popup")
                    .SetLabel(userType).Params);
            }
        }
        
        public override void OnAction(DialogAction dialogAction, object data)
        {
            switch (dialogAction)
            {
                case DialogAction.BackButton:
                case DialogAction.Close:
                    // Back and close share one exit path, ChangeState(null).
                    ChangeState(null);
                    break;
                default:
                    base.OnAction(dialogAction, data);
                    break;
            }
        }
    }
}
