/*
 * Lists four match kinds; Default has value zero, so it is default(MatchType).
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer {

    public enum MatchType {
        Default,
        Friendly,
        Tutorial,
        Practice
    }
}
