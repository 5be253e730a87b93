namespace Core.Import.BubbleShooterBattle {
    /// <summary>The game's fixed data: the rank table.</summary>
    public class BubbleShooterBattleData {
        /// <summary>
        /// A rank: the most battle points it holds, the bonus for reaching it, and its section's
        /// name key with its number in that section.
        /// </summary>
        public class Rank {
            public readonly int Id;
            public readonly int BattlePointsLimit;
            public readonly int NewRankBonus;
            public readonly string SectionNameKey;
            public readonly int SectionNumber;

            public Rank(int id, int battlePointsLimit, int newRankBonus, string sectionNameKey, int sectionNumber) {
                Id = id;
                BattlePointsLimit = battlePointsLimit;
                NewRankBonus = newRankBonus;
                SectionNameKey = sectionNameKey;
                SectionNumber = sectionNumber;
            }
        }

        /// <summary>The ranks from lowest to highest.</summary>
        public static readonly Rank[] Ranks = {
            new Rank(0, 99, 10, "rank_bronze", 1),
            new Rank(1, 199, 15, "rank_bronze", 2),
            new Rank(2, 299, 20, "rank_bronze", 3),
            new Rank(3, 499, 30, "rank_silver", 1),
            new Rank(4, 699, 40, "rank_silver", 2),
            new Rank(5, 999, 50, "rank_silver", 3),
            new Rank(6, 1499, 75, "rank_gold", 1),
            new Rank(7, 1999, 100, "rank_gold", 2),
        };
    }
}
