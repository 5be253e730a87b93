/*
 * Binds the difficulty screen's buttons in Awake to either Close or Play, where Play carries a
 * BotDifficulty preset per level. It sets itself as the UI controller of the shared difficulty
 * select state, reached through Main.Instance, and clears that link in OnDestroy.
 */
using Renrebex.BubbleShooterBattle.Multiplayer;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;
using Renrebex.BubbleShooterBattle.GameState;

namespace Renrebex.BubbleShooterBattle.Controller.Ui
{
    public class DifficultySelectUiController : StateControllerUiBehaviour
    {
        [SerializeField]
        private GameActionButton CloseButton;
        [SerializeField]
        private GameActionButton EasyButton;
        [SerializeField]
        private GameActionButton MediumButton;
        [SerializeField]
        private GameActionButton HardButton;
        [SerializeField]
        private GameActionButton InsaneButton;

        /// <summary>
        /// These state hooks are left empty, so the screen acts only through button clicks.
        /// </summary>
        public override void OnStateEnter(BaseGameState previousState, object data)
        {
        }

        public override void OnStatePreExit(BaseGameState nextState, object data)
        {
        }

        public override void OnStateUpdate()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            CloseButton.RegisterClick(GameAction.Close);
            // From Easy to Insane the first two preset values rise (0.78/0.85 up to 0.92/0.98)
            // while the fourth falls (0.75 down to 0.33).
            EasyButton.RegisterClick(GameAction.Play, new BotDifficulty(Difficulty.Easy, 0.78f, 0.85f, 0.30f, 0.75f));
            MediumButton.RegisterClick(GameAction.Play, new BotDifficulty(Difficulty.Normal, 0.85f, 0.91f, 0.15f, 0.50f));
            HardButton.RegisterClick(GameAction.Play, new BotDifficulty(Difficulty.Hard, 0.88f, 0.94f, 0.15f, 0.33f));
            InsaneButton.RegisterClick(GameAction.Play, new BotDifficulty(Difficulty.Insane, 0.92f, 0.98f, 0.12f, 0.33f));
            Main.Instance.GameStateManager.DifficultySelectState.UiController = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Clearing the link keeps the state from holding a destroyed controller.
            Main.Instance.GameStateManager.DifficultySelectState.UiController = null;
        }
    }
}
