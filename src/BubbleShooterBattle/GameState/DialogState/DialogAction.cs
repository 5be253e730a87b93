/*
 * Enumerates the actions a dialog button or event can report back.
 */
namespace Renrebex.BubbleShooterBattle.GameState.DialogState {

    // Dialog action button ids.
    public enum DialogAction {
        /// <summary>
        /// Explicit zero makes default(DialogAction) mean no action; later members count up from
        /// one.
        /// </summary>
        None = 0,
        BackButton,
        Confirm,
        Cancel,
        Close,
        Balance,
        Purchase,
        Replenish,
        AskFriend,
        InviteFriends,
        WatchVideo,
        GiveEnergy,
        NeedEnergy,
        SelectAll,
        AnimationFinished
    }
}
