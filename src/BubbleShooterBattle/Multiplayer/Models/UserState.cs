namespace Renrebex.BubbleShooterBattle.Multiplayer.Models {
    /// <summary>
    /// The player's state on the game server: the reset tournament's id and reward where one
    /// waits unclaimed, else a null id.
    /// </summary>
    public class UserState {
        public string ResetedTournamentId;
        public int TournamentReward;
    }
}
