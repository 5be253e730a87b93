using Renrebex.BubbleShooterBattle.Controller.Ui;

namespace Renrebex.BubbleShooterBattle.GameState {
    public class DifficultySelectState : GuiGameState<DifficultySelectUiController> {
        /// <summary>Close goes home; Play goes to the pre-match state with the chosen BotDifficulty.</summary>
        public override void OnAction(GameAction action, object data) {
            BsbGameStateManager states = Main.Instance.GameStateManager;
            if (action == GameAction.Close) {
                states.ChangeState(states.HomeState);
            } else if (action == GameAction.Play) {
                states.ChangeState(states.PreMatchState, data);
            }
        }
    }
}
