using Renrebex.BubbleShooterBattle.Controller.Dialog;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    /// <summary>Tells the player they left the match; back and close close it.</summary>
    public class YouLeftDialogState : CommonDialogState<YouLeftDialogController> {
        public YouLeftDialogState(BsbDialogStateManager stateManager) : base(stateManager) {
        }

        public override string DialogName {
            get { return "YouLeftDialog"; }
        }
    }
}
