/*
 * Declares the hooks a game state's screen implements: entry with the previous state and data,
 * pre-exit with the next state, and a per-frame update.
 */
using Renrebex.BubbleShooterBattle.GameState;
using UnityEngine.EventSystems;

namespace Renrebex.BubbleShooterBattle.Controller {
    /// <summary>The screen of a game state.</summary>
    public abstract class StateControllerUiBehaviour : UIBehaviour {
        public abstract void OnStateEnter(BaseGameState previousState, object data);

        public abstract void OnStatePreExit(BaseGameState nextState, object data);

        public abstract void OnStateUpdate();
    }
}
