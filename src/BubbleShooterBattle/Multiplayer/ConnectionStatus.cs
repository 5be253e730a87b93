/*
 * Lists connection outcomes, with Ok as zero followed by four failure kinds.
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer {

    public enum ConnectionStatus {
        Ok,
        ServerUnavailable,
        VersionMismatch,
        ConnectionError,
        NoInternetConnection
    }
}
