using Renrebex.BubbleShooterBattle.Controller;

namespace Renrebex.BubbleShooterBattle.GameState {
    /// <summary>
    /// A state with a screen: its UI controller and, where one exists, its logic controller
    /// register themselves here, and the state hands them enter, pre-exit and update.
    /// </summary>
    public abstract class GuiGameState<TUi> : BaseGameState where TUi : StateControllerUiBehaviour {
        public TUi UiController { get; set; }

        public StateControllerBehaviour<TUi> LogicController { get; set; }

        public override void OnEnter(BaseGameState previousState, object data) {
            if (UiController != null) {
                UiController.OnStateEnter(previousState, data);
            }
            if (LogicController != null) {
                LogicController.OnStateEnter();
            }
        }

        public override void OnPreExit(BaseGameState nextState, object data) {
            if (UiController != null) {
                UiController.OnStatePreExit(nextState, data);
            }
            if (LogicController != null) {
                LogicController.OnStatePreExit();
            }
        }

        public override void OnUpdate() {
            if (UiController != null) {
                UiController.OnStateUpdate();
            }
            if (LogicController != null) {
                LogicController.OnStateUpdate();
            }
        }
    }
}
