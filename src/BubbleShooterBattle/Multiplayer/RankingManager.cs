/*
 * Keeps the tournament rankings from the game server: LoadRankingsFromBE asks the backend and
 * replaces the list only on an Ok reply, so a failed load leaves the earlier list, which starts
 * empty.
 */
using System.Collections.Generic;
using Renrebex.BubbleShooterBattle.Models;

namespace Renrebex.BubbleShooterBattle.Multiplayer {
    /// <summary>The tournament rankings, as the game server last gave them.</summary>
    public class RankingManager {
        public List<BSBFriendlyUser> Rankings { get; private set; }

        public RankingManager() {
            Rankings = new List<BSBFriendlyUser>();
        }

        public void LoadRankingsFromBE(bool force) {
            Main.Instance.MultiplayerManager.Backend.LoadRankings((response, rankings) => {
                if (response == ResponseCode.Ok) {
                    Rankings = rankings;
                }
            });
        }
    }
}
