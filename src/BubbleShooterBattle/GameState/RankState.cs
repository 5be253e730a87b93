/*
 * The rank screen's state; RankUiController sets itself as its UiController.
 */
using Renrebex.BubbleShooterBattle.Controller.Ui;

namespace Renrebex.BubbleShooterBattle.GameState {
    public class RankState : GuiGameState<RankUiController> {
    }
}
