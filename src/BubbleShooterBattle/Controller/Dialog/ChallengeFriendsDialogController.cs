namespace Renrebex.BubbleShooterBattle.Controller.Dialog {
    /// <summary>Asks the player to challenge friends: the same invite and close buttons as the invite dialog.</summary>
    public class ChallengeFriendsDialogController : InviteFriendsDialogController {
    }
}
