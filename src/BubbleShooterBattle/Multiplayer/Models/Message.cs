namespace Renrebex.BubbleShooterBattle.Multiplayer.Models {
    /// <summary>A message in the player's mailbox on the game server.</summary>
    public class Message {
        public MessageType Type;
        public bool Read;
    }

    /// <summary>Tells that a tournament has ended.</summary>
    public class TournamentMessage : Message {
        public string tournamentId;

        public TournamentMessage(string tournamentId) {
            Type = MessageType.TournamentEnds;
            this.tournamentId = tournamentId;
        }
    }
}
