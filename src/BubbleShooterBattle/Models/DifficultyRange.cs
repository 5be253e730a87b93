namespace Renrebex.BubbleShooterBattle.Models {
    /// <summary>A pair of bounds that holds from its threshold on.</summary>
    public class DifficultyRange {
        public readonly int Threshold;
        public readonly float Min;
        public readonly float Max;

        public DifficultyRange(int threshold, float min, float max) {
            Threshold = threshold;
            Min = min;
            Max = max;
        }
    }
}
