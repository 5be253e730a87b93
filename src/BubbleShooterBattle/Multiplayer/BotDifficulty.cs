namespace Renrebex.BubbleShooterBattle.Multiplayer {
    /// <summary>How well the bot plays: its difficulty level and the four values that tune it.</summary>
    public class BotDifficulty {
        public readonly Difficulty Difficulty;
        public readonly float[] Parameters;

        public BotDifficulty(Difficulty difficulty, float first, float second, float third, float fourth) {
            Difficulty = difficulty;
            Parameters = new[] { first, second, third, fourth };
        }
    }
}
