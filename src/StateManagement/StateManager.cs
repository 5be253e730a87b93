namespace Renrebex.StateManagement {
    /// <summary>
    /// Base of the game and dialog state managers. StateChanging is true while any manager changes
    /// its state; ActionTriggeredInUpdate is set when an action is handled and cleared at the end
    /// of the frame.
    /// </summary>
    public abstract class StateManager {
        public static bool StateChanging;
        public static bool ActionTriggeredInUpdate;

        /// <summary>
        /// Runs a change with StateChanging set, restoring the previous value after it, so a change
        /// made inside another keeps the outer one flagged.
        /// </summary>
        protected static void RunChange(System.Action change) {
            bool wasChanging = StateChanging;
            StateChanging = true;
            try {
                change();
            } finally {
                StateChanging = wasChanging;
            }
        }
    }
}
