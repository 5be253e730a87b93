namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    public abstract class BaseDialogState {
        private readonly BsbDialogStateManager StateManager;

        protected BaseDialogState(BsbDialogStateManager stateManager) {
            StateManager = stateManager;
        }

        /// <summary>Name of the dialog's object under the canvas.</summary>
        public abstract string DialogName { get; }

        public virtual void OnEnter(BaseDialogState previousState, object data) {
        }

        public virtual void OnExit(BaseDialogState nextState, object data) {
        }

        /// <summary>Back and close close the dialog; other actions do nothing unless a dialog handles them.</summary>
        public virtual void OnAction(DialogAction dialogAction, object data) {
            if (dialogAction == DialogAction.BackButton || dialogAction == DialogAction.Close) {
                ChangeState(null);
            }
        }

        protected void ChangeState(BaseDialogState nextState) {
            StateManager.ChangeState(nextState);
        }
    }
}
