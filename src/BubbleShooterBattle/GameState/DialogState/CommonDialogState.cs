using Renrebex.BubbleShooterBattle.Controller.Dialog;

namespace Renrebex.BubbleShooterBattle.GameState.DialogState {
    /// <summary>
    /// A dialog state shown by a T under the canvas, found by DialogName when the state holds none.
    /// </summary>
    public abstract class CommonDialogState<T> : BaseDialogState where T : DialogController {
        public T DialogController { get; protected set; }

        protected CommonDialogState(BsbDialogStateManager stateManager) : base(stateManager) {
        }

        public override void OnEnter(BaseDialogState previousState, object data) {
            if (DialogController == null) {
                DialogController = Main.Instance.Canvas.transform.Find(DialogName).GetComponent<T>();
            }
            DialogController.gameObject.SetActive(true);
        }

        public override void OnExit(BaseDialogState nextState, object data) {
            DialogController.gameObject.SetActive(false);
        }
    }
}
