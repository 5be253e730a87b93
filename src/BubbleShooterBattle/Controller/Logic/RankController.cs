/*
 * Registers this behaviour as the rank game state's logic controller for as long as the object
 * exists. Its enter, pre-exit and update hooks do nothing.
 */
using UnityEngine;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Rank = Core.Import.BubbleShooterBattle.BubbleShooterBattleData.Rank;
using Core.Import.BubbleShooterBattle;

namespace Renrebex.BubbleShooterBattle.Controller.Logic {
	public class RankController : StateControllerBehaviour<RankUiController> {

		public override void OnStateEnter() {

		}

		public override void OnStatePreExit() {

		}

		public override void OnStateUpdate() {

		}

		private void Awake() {
			Main.Instance.GameStateManager.RankState.LogicController = this;
		}

		/// <summary>
		/// Clears the registration so the rank state stops pointing at this destroyed object.
		/// </summary>
		private void OnDestroy() {
			Main.Instance.GameStateManager.RankState.LogicController = null;
		}
	}
}
