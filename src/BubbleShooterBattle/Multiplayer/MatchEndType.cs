/*
 * Lists ways a match can end; None is the zero and default value.
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer {

    public enum MatchEndType {
        None,
        LocalQuit,
        RemoteQuit,
        RemoteDisconnected,
        ConnectionLost,
        VersionMismatch,
        BEResolved
    }
}
