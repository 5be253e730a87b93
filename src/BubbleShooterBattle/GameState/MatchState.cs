/*
 * A game state with no behavior beyond BaseGameState's empty hooks.
 */
namespace Renrebex.BubbleShooterBattle.GameState {
    public class MatchState : BaseGameState {
    }
}
