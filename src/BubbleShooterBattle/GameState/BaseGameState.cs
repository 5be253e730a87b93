/*
 * Base of the game states: its entry, pre-exit, update and action hooks do nothing until a state
 * overrides them.
 */
namespace Renrebex.BubbleShooterBattle.GameState {
    public abstract class BaseGameState {
        public virtual void OnEnter(BaseGameState previousState, object data) {
        }

        public virtual void OnPreExit(BaseGameState nextState, object data) {
        }

        public virtual void OnUpdate() {
        }

        public virtual void OnAction(GameAction action, object data) {
        }

        /// <summary>
        /// Status lines print a state by this type name, e.g. RankState.
        /// </summary>
        public override string ToString() {
            return GetType().Name;
        }
    }
}
