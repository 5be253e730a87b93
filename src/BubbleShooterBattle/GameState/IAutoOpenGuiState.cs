/*
 * Declares a single CanOpen query for GUI states, separate from IAutoOpenState.
 */
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using UnityEngine;
using Renrebex.Event;

namespace Renrebex.BubbleShooterBattle.GameState
{
    public interface IAutoOpenGuiState
    {
        bool CanOpen();
    }
}
