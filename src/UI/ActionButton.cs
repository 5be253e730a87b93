using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using UnityEngine;
using UnityEngine.UI;

namespace Renrebex.UI {
    /// <summary>
    /// Sends its registered action, with its data, when the Button beside it is tapped.
    /// </summary>
    public abstract class ActionButton<TAction> : MonoBehaviour {
        private TAction Action;
        private object Data;

        public void RegisterClick(TAction action, object data = null) {
            Action = action;
            Data = data;
            Button button = GetComponent<Button>();
            button.onClick.RemoveListener(OnClick);
            button.onClick.AddListener(OnClick);
        }

        private void OnClick() {
            Send(Action, Data);
        }

        protected abstract void Send(TAction action, object data);
    }

    /// <summary>Sends its action to the game state manager.</summary>
    public class GameActionButton : ActionButton<GameAction> {
        protected override void Send(GameAction action, object data) {
            Main.Instance.GameStateManager.OnAction(action, data);
        }
    }

    /// <summary>Sends its action to the dialog state manager.</summary>
    public class DialogActionButton : ActionButton<DialogAction> {
        protected override void Send(DialogAction action, object data) {
            Main.Instance.DialogStateManager.OnAction(action, data);
        }
    }
}
