using Renrebex.Analytics.Tracking;
using Renrebex.BubbleShooterBattle.Controller.Dialog;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Social;
using Renrebex.StateManagement;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle {
    /// <summary>
    /// The start that the engine calls: creates the game's managers on Awake, enters the sign-in
    /// state on Start and runs the game state each frame.
    /// </summary>
    public class Main : MonoBehaviour {
        public static Main Instance;

        public Canvas Canvas;
        public InProgressDialogController InProgressDialogController;

        public TrackingManager TrackingManager { get; private set; }
        public SocialManager SocialManager { get; private set; }
        public BsbGameStateManager GameStateManager { get; private set; }
        public BsbDialogStateManager DialogStateManager { get; private set; }

        private void Awake() {
            Instance = this;
            TrackingManager = new TrackingManager();
            SocialManager = new SocialManager();
            GameStateManager = new BsbGameStateManager();
            DialogStateManager = new BsbDialogStateManager();
        }

        private void Start() {
            GameStateManager.ChangeState(GameStateManager.SignInState);
        }

        private void Update() {
            GameStateManager.OnUpdate();
        }

        private void LateUpdate() {
            StateManager.ActionTriggeredInUpdate = false;
        }
    }
}
