/*
 * The sign-in screen's state: a SignIn action starts the social manager's sign-in, and every other
 * action does nothing.
 */
using Renrebex.BubbleShooterBattle.Controller.Ui;

namespace Renrebex.BubbleShooterBattle.GameState {
    public class SignInState : GuiGameState<SignInUiController> {
        public override void OnAction(GameAction action, object data) {
            if (action == GameAction.SignIn) {
                Main.Instance.SocialManager.SignIn();
            }
        }
    }
}
