// Stand-in for the game server: it holds what the server would hold (the mailbox, the mapped
// friends, the rankings, an unclaimed tournament reward) and answers from it at once. Anything may
// put data into it; it makes up nothing. No network.
using System.Collections.Generic;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Multiplayer.Models;

namespace Renrebex.BubbleShooterBattle.Multiplayer {
    public class StandInBackend : AbstractMultiplayerBackend {
        public readonly List<Message> Mailbox = new List<Message>();
        public readonly List<BSBFriendMapping> Friends = new List<BSBFriendMapping>();
        public readonly List<BSBFriendlyUser> Rankings = new List<BSBFriendlyUser>();

        /// <summary>The reset tournament whose reward waits unclaimed, null when none waits.</summary>
        public string UnclaimedTournamentId;
        public int UnclaimedReward;

        public override void SyncSocialUsers() {
            if (OnSocialUsersSynced != null) {
                OnSocialUsersSynced(ResponseCode.Ok, new List<BSBFriendMapping>(Friends));
            }
        }

        public override void UpdateUserState(bool withResetedTournament, bool force) {
            UserState userState = new UserState();
            if (withResetedTournament) {
                userState.ResetedTournamentId = UnclaimedTournamentId;
                userState.TournamentReward = UnclaimedReward;
            }
            if (OnUserStateUpdated != null) {
                OnUserStateUpdated(ResponseCode.Ok, userState);
            }
        }

        public override void PullMessages(OnMessagesDelegate callback) {
            callback(ResponseCode.Ok, new List<Message>(Mailbox));
        }

        public override void MarkMessageAsRead(Message message) {
            message.Read = true;
        }

        public override void LoadRankings(OnRankingsDelegate callback) {
            callback(ResponseCode.Ok, new List<BSBFriendlyUser>(Rankings));
        }
    }
}
