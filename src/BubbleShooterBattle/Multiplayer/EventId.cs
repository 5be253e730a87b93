/*
 * Holds event ids; GiveFreeEnergyPopup is the only member, with value zero.
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer {

    public enum EventId {
        GiveFreeEnergyPopup
    }
}
