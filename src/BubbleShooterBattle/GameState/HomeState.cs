/*
 * A game state that keeps every empty hook of BaseGameState.
 */
namespace Renrebex.BubbleShooterBattle.GameState {
    public class HomeState : BaseGameState {
    }
}
