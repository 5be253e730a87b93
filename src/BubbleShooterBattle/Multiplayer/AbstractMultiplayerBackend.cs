using System.Collections.Generic;
using Renrebex.BubbleShooterBattle.Models;
using Renrebex.BubbleShooterBattle.Multiplayer.Models;

namespace Renrebex.BubbleShooterBattle.Multiplayer {
    /// <summary>What the game asks of the game server; each answer comes through a delegate.</summary>
    public abstract class AbstractMultiplayerBackend {
        public delegate void OnFriendsConnectedDelegate(ResponseCode response, List<BSBFriendMapping> friends);
        public delegate void OnUserStateDelegate(ResponseCode response, UserState userState);
        public delegate void OnMessagesDelegate(ResponseCode response, List<Message> messages);
        public delegate void OnRankingsDelegate(ResponseCode response, List<BSBFriendlyUser> rankings);

        public OnFriendsConnectedDelegate OnSocialUsersSynced;
        public OnUserStateDelegate OnUserStateUpdated;

        /// <summary>Maps the player's social network friends; answers through OnSocialUsersSynced.</summary>
        public abstract void SyncSocialUsers();

        /// <summary>Asks for the player's state; answers through OnUserStateUpdated.</summary>
        public abstract void UpdateUserState(bool withResetedTournament, bool force);

        public abstract void PullMessages(OnMessagesDelegate callback);

        public abstract void MarkMessageAsRead(Message message);

        public abstract void LoadRankings(OnRankingsDelegate callback);
    }
}
