/*
 * Drives the sign-in state. On each entry it initializes the helper, sends a one-time first-start
 * tracking event guarded by a saved flag, and closes any open dialog. On pre-exit it finalizes the
 * helper, and Awake and OnDestroy register and clear this controller on the sign-in state.
 */
using UnityEngine;
using Renrebex.BubbleShooterBattle.Controller.Ui;
using Renrebex.BubbleShooterBattle.Controller.Logic.Common;
using Renrebex.Util;
using Renrebex.Analytics.Tracking;
using Renrebex.UI;

namespace Renrebex.BubbleShooterBattle.Controller.Logic {
	public class SignInController : StateControllerBehaviour<SignInUiController> {

		private static string InstallTrackedKey = "firstInstallTracked";
		private bool InstallTracked;

		public SignInControllerHelper SignInControllerHelper = new SignInControllerHelper();

		public override void OnStateEnter() {
			SignInControllerHelper.OnInitialize();
			// The flag defaults to false, so a fresh install sends the event once. After the flag
			// is saved, later entries skip the event.
			InstallTracked = UserPrefs.GetBool(InstallTrackedKey, false);
			if (!InstallTracked) {
				Main.Instance.TrackingManager.AddEvent("start", "first-start-screen", null, null, null, null, null, null, null, true);
				TrackingPlugin.SendEventsToBackend(true);
				InstallTracked = true;
				UserPrefs.SetBool(InstallTrackedKey, InstallTracked);
			}

			Main.Instance.DialogStateManager.CloseCurrentDialogIfPresent();
		}

		public override void OnStatePreExit() {
			SignInControllerHelper.OnFinalize();
		}

		public override void OnStateUpdate() {

		}

		private void Awake() {
			Main.Instance.GameStateManager.SignInState.LogicController = this;
		}

		private void OnDestroy() {
			Main.Instance.GameStateManager.SignInState.LogicController = null;
		}
	}
}
