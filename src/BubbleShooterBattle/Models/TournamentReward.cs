namespace Renrebex.BubbleShooterBattle.Models {
    /// <summary>A reward section of a tournament: the battle points it starts at and its reward.</summary>
    public class TournamentReward {
        public int RequiredBattlePoints { get; private set; }
        public int Reward { get; private set; }

        public TournamentReward(int requiredBattlePoints, int reward) {
            Modify(requiredBattlePoints, reward);
        }

        public void Modify(int requiredBattlePoints, int reward) {
            RequiredBattlePoints = requiredBattlePoints;
            Reward = reward;
        }
    }
}
