/*
 * Extends IAutoOpenState with a check on whether this dialog blocks another.
 */
namespace Renrebex.StateManagement.DialogStateManagement {
    public interface IDialogState : IAutoOpenState {
        bool BlockOtherDialogs(IDialogState dialogState);
    }
}
