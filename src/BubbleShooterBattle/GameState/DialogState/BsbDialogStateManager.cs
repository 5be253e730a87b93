/*
 * Tracks the open dialog's state: ChangeState exits the open one, makes the next one current and
 * enters it, and actions go to whichever dialog is open.
 */
using Renrebex.StateManagement;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    public class BsbDialogStateManager : StateManager {
        /// <summary>The open dialog's state, null when no dialog is open.</summary>
        public BaseDialogState CurrentState { get; private set; }

        /// <summary>Exits the open dialog, then enters the next one; null closes.</summary>
        public void ChangeState(BaseDialogState nextState, object data = null) {
            RunChange(() => {
                BaseDialogState previousState = CurrentState;
                if (previousState != null) {
                    previousState.OnExit(nextState, data);
                }
                CurrentState = nextState;
                if (nextState != null) {
                    nextState.OnEnter(previousState, data);
                }
            });
        }

        /// <summary>
        /// Does nothing when no dialog is open, so no empty change is run.
        /// </summary>
        public void CloseCurrentDialogIfPresent() {
            if (CurrentState != null) {
                ChangeState(null);
            }
        }

        public void OnAction(DialogAction dialogAction, object data) {
            // Sets the same static flag as game actions do, even when no dialog is open.
            ActionTriggeredInUpdate = true;
            if (CurrentState != null) {
                CurrentState.OnAction(dialogAction, data);
            }
        }
    }
}
