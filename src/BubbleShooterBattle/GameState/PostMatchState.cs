/*
 * A game state adding nothing to BaseGameState's empty hooks.
 */
namespace Renrebex.BubbleShooterBattle.GameState {
    public class PostMatchState : BaseGameState {
    }
}
