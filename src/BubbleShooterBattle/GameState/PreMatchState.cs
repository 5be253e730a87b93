/*
 * A game state using only BaseGameState's empty hooks, nothing more.
 */
namespace Renrebex.BubbleShooterBattle.GameState {
    public class PreMatchState : BaseGameState {
    }
}
