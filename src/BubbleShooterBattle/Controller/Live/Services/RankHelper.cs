/*
 * Maps a battle-point total to a rank from the fixed rank table, and reads a rank's bonus,
 * localization key, section number and upper limit for display. GetRank scans the table from
 * lowest to highest.
 */
using Core.Import.BubbleShooterBattle;
using Rank = Core.Import.BubbleShooterBattle.BubbleShooterBattleData.Rank;

namespace Renrebex.BubbleShooterBattle.Controller.Live.Services {
    public static class RankHelper {
        public class RankInfo {
            public readonly Rank Rank;

            public RankInfo(Rank rank) {
                Rank = rank;
            }
        }

        /// <summary>The first rank whose limit holds the points; points past the last limit get the top rank.</summary>
        public static RankInfo GetRank(int battlePoints) {
            Rank[] ranks = BubbleShooterBattleData.Ranks;
            foreach (Rank rank in ranks) {
                // Limits are inclusive upper bounds, so 150 points skips 99, matches 199 and gives
                // rank id 1; zero or negative points match the first rank.
                if (battlePoints <= rank.BattlePointsLimit) {
                    return new RankInfo(rank);
                }
            }
            // For example, 2500 points passes every limit up to 1999 and gets rank id 7.
            return new RankInfo(ranks[ranks.Length - 1]);
        }

        public static int GetNewRankBonus(Rank rank) {
            return rank.NewRankBonus;
        }

        public static string GetRankLocalizationKey(Rank rank) {
            return rank.SectionNameKey;
        }

        public static int GetRankLocalizationParam(Rank rank) {
            return rank.SectionNumber;
        }

        /// <summary>The most battle points that the rank holds.</summary>
        public static int GetToBattlePoints(Rank rank) {
            return rank.BattlePointsLimit;
        }
    }
}
