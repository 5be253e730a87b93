using Renrebex.Ad;
using Renrebex.BubbleShooterBattle.GameState;
using Renrebex.StateManagement;

namespace Renrebex.BubbleShooterBattle.Ads
{
    /// <summary>
    /// Presses on offline banner ads are ignored unless the home screen is shown, no dialog is open
    /// and no state change or update action is in progress.
    /// </summary>
    public class BSBAdManager : AdManager
    {
        public override void OnOfflineBannerAdPress(string adId)
        {
            // Prevent offline ad click when any kind of dialog is opened.
            if (Main.Instance.DialogStateManager.CurrentState != null)
            {
                return;
            }

            // Prevent offline ad click when state is not supported.
            if (!(Main.Instance.GameStateManager.CurrentState is HomeState))
            {
                return;
            }

            // Prevent offline ad click while the state is changing.
            if (StateManager.StateChanging)
            {
                return;
            }

            // Also prevent offline ad click when an action was already triggered in the current
            // update.
            if (StateManager.ActionTriggeredInUpdate)
            {
                return;
            }

            base.OnOfflineBannerAdPress(adId);
        }
    }
}
