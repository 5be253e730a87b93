/*
 * Two pool reset strategies: EAGER at zero, the default, and LAZY.
 */
namespace Renrebex.Util.Collection {
    public enum UnityObjectsPoolResetStrategy {
        EAGER,
        LAZY
    }
}
