/*
 * Declares two boolean queries, CanOpen and AutoClear, for auto-opening states.
 */
namespace Renrebex.StateManagement {
    public interface IAutoOpenState {
        bool CanOpen();
        bool AutoClear();
    }
}
