/*
 * Lists eight message kinds, numbered from EnergyResponse at zero to OfflinePoke at seven.
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer.Models {

    public enum MessageType {
        EnergyResponse,
        EnergyGift,
        EnergyRequest,
        FriendStartedPlaying,
        InviteAccepted,
        TournamentEnds,
        ContentVideo,
        OfflinePoke
    }
}
