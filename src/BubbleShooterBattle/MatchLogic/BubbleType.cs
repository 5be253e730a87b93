namespace Renrebex.BubbleShooterBattle.MatchLogic {

    /// <summary>
    /// Type of bubbles in the game.
    /// </summary>
    public enum BubbleType {
        /// <summary>
        /// The first five are plain colours; members after them are special kinds, and NONE marks
        /// no bubble.
        /// </summary>
        GREEN,
        BLUE,
        ORANGE,
        PURPLE,
        RED,
        RAINBOW,
        BLOCKER,
        CANNON,
        BOMB,
        AIR,
        NONE
    }
}
