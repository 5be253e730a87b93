namespace Renrebex.BubbleShooterBattle.Controller.Logic.Common {
    /// <summary>
    /// While the sign-in screen is up, listens for the social sign-in result; a successful sign-in
    /// enters the home state.
    /// </summary>
    public class SignInControllerHelper {
        public void OnInitialize() {
            Main.Instance.SocialManager.OnSignIn += OnSignIn;
        }

        public void OnFinalize() {
            Main.Instance.SocialManager.OnSignIn -= OnSignIn;
        }

        private void OnSignIn(bool success) {
            if (success) {
                Main.Instance.GameStateManager.ChangeState(Main.Instance.GameStateManager.HomeState);
            }
        }
    }
}
