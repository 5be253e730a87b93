using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller {
    /// <summary>The logic of a game state whose screen is a TUi.</summary>
    public abstract class StateControllerBehaviour<TUi> : MonoBehaviour where TUi : StateControllerUiBehaviour {
        public abstract void OnStateEnter();

        public abstract void OnStatePreExit();

        public abstract void OnStateUpdate();
    }
}
