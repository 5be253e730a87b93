using Renrebex.BubbleShooterBattle.Controller.Dialog;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    public class YouLeftDialogState : CommonDialogState<YouLeftDialogController> {
        public YouLeftDialogState(BsbDialogStateManager stateManager) : base(stateManager) {
        }

        public override string DialogName {
            get { return "YouLeftDialog"; }
        }

        public override void OnAction(DialogAction dialogAction, object data) {
            switch (dialogAction) {
                case DialogAction.BackButton:
                case DialogAction.Close:
                    ChangeState(null);
                    break;
                default:
                    base.OnAction(dialogAction, data);
                    break;
            }
        }
    }
}
