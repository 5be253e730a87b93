/*
 * Runs the sign-in screen: on Awake it ties its button to the SignIn game action and registers
 * itself as SignInState's screen, clearing that again on destroy. Its state hooks do nothing.
 */
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.UI;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Ui {
    public class SignInUiController : StateControllerUiBehaviour {
        [SerializeField]
        private GameActionButton SignInButton;

        public override void OnStateEnter(BaseGameState previousState, object data) {
        }

        public override void OnStatePreExit(BaseGameState nextState, object data) {
        }

        public override void OnStateUpdate() {
        }

        protected override void Awake() {
            base.Awake();
            SignInButton.RegisterClick(GameAction.SignIn);
            Main.Instance.GameStateManager.SignInState.UiController = this;
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            Main.Instance.GameStateManager.SignInState.UiController = null;
        }
    }
}
