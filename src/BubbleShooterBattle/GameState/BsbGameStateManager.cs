/*
 * Owns one instance of each game state, all made once in the constructor, and tracks which one is
 * current. ChangeState pre-exits the old state before switching and enters the new one after.
 * OnUpdate and OnAction forward to the current state and do nothing while there is none.
 */
using Renrebex.StateManagement;

namespace Renrebex.BubbleShooterBattle.GameState {
    public class BsbGameStateManager : StateManager {
        public BaseGameState CurrentState { get; private set; }

        public HomeState HomeState { get; private set; }
        public PreMatchState PreMatchState { get; private set; }
        public MatchState MatchState { get; private set; }
        public PostMatchState PostMatchState { get; private set; }
        public SignInState SignInState { get; private set; }
        public RankState RankState { get; private set; }
        public DifficultySelectState DifficultySelectState { get; private set; }

        public BsbGameStateManager() {
            HomeState = new HomeState();
            PreMatchState = new PreMatchState();
            MatchState = new MatchState();
            PostMatchState = new PostMatchState();
            SignInState = new SignInState();
            RankState = new RankState();
            DifficultySelectState = new DifficultySelectState();
        }

        /// <summary>Pre-exits the current state, then enters the next one.</summary>
        public void ChangeState(BaseGameState nextState, object data = null) {
            RunChange(() => {
                // The old state's OnPreExit runs while it is still current and is given the next
                // state; passing null pre-exits it and leaves no state current.
                BaseGameState previousState = CurrentState;
                if (previousState != null) {
                    previousState.OnPreExit(nextState, data);
                }
                CurrentState = nextState;
                if (nextState != null) {
                    nextState.OnEnter(previousState, data);
                }
            });
        }

        public void OnAction(GameAction action, object data) {
            // Raised on every action, even with no current state; the flag is static on
            // StateManager, and Main.LateUpdate clears it each frame.
            ActionTriggeredInUpdate = true;
            if (CurrentState != null) {
                CurrentState.OnAction(action, data);
            }
        }

        public void OnUpdate() {
            if (CurrentState != null) {
                CurrentState.OnUpdate();
            }
        }
    }
}
