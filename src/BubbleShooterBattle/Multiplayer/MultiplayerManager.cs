using Renrebex.BubbleShooterBattle.Multiplayer.Models;

namespace Renrebex.BubbleShooterBattle.Multiplayer {
    public class MultiplayerManager {
        public AbstractMultiplayerBackend Backend { get; private set; }

        public MultiplayerManager(AbstractMultiplayerBackend backend) {
            Backend = backend;
        }

        public void Init() {
            Backend.OnUserStateUpdated += OnUserStateUpdated;
        }

        /// <summary>
        /// A reset tournament that waits unclaimed is handed to the tournament manager as a reset
        /// issued by the server; either way the answer moves its fetch flow on.
        /// </summary>
        private void OnUserStateUpdated(ResponseCode response, UserState userState) {
            TournamentManager tournamentManager = Main.Instance.TournamentManager;
            if (response == ResponseCode.Ok && userState.ResetedTournamentId != null) {
                tournamentManager.ResetedId = userState.ResetedTournamentId;
                tournamentManager.Reward = userState.TournamentReward;
                tournamentManager.BEIssuesReset = true;
            }
            tournamentManager.Fetch();
        }
    }
}
