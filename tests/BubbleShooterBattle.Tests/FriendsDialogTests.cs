/*
 * Exercises the challenge-friends and invite-friends dialogs. It checks what each button and
 * dialog action does to the dialog stack, and how many Facebook app requests end up in
 * FB.AppRequests. Whether the challenge invite sends a request directly or opens the invite dialog
 * depends on SocialManager.IsCustomFBInviteEnabled.
 */
using Facebook.Unity;
using Player;
using Renrebex.BubbleShooterBattle;
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.BubbleShooterBattle.Models;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class FriendsDialogTests {
        [Fact]
        public void ChallengeDialogStampsTheServerTimeAndClosesOnCloseCancelAndBack() {
            Host host = Game.Start();
            // A one-hour offset makes ServerTime differ from local time, so the stamp check shows
            // that the server clock is used.
            GlobalOptions.ServerTimeOffset = 3600000;
            long before = GlobalOptions.ServerTime;

            Assert.Equal("state: SignInState, dialog: ChallengeFriendsDialog", host.Handle("dialog ChallengeFriends"));
            // The stamp must fall between the server times read before and after the dialog opens.
            Assert.InRange(Main.Instance.GlobalOptions.ChallengeFriendsTimestamp, before, GlobalOptions.ServerTime);
            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap ChallengeFriendsCloseButton"));

            // Cancel and BackButton close the dialog just as the close button does, and none of
            // these closings sends a request.
            foreach (DialogAction action in new[] { DialogAction.Cancel, DialogAction.BackButton }) {
                host.Handle("dialog ChallengeFriends");
                Main.Instance.DialogStateManager.OnAction(action, null);
                Assert.Null(Main.Instance.DialogStateManager.CurrentState);
            }
            Assert.Empty(FB.AppRequests);
        }

        [Fact]
        public void ChallengeInviteSendsTheFacebookInviteWhenTheCustomInviteIsOff() {
            Host host = Game.Start();
            host.Handle("dialog ChallengeFriends");

            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap ChallengeFriendsInviteButton"));
            Assert.Single(FB.AppRequests);
        }

        [Fact]
        public void ChallengeInviteOpensTheInviteDialogWhenTheCustomInviteIsOn() {
            Host host = Game.Start();
            // With the flag on, the invite button hands over to the invite dialog instead of
            // sending the request itself.
            Main.Instance.SocialManager.IsCustomFBInviteEnabled = true;
            host.Handle("dialog ChallengeFriends");

            Assert.Equal("state: SignInState, dialog: InviteFriendsDialog", host.Handle("tap ChallengeFriendsInviteButton"));
            // The challenge dialog's object remains but is deactivated.
            Assert.False(host.Root.transform.Find("Canvas/ChallengeFriendsDialog").gameObject.activeSelf);
            Assert.Empty(FB.AppRequests);
        }

        [Fact]
        public void InviteDialogSendsTheInviteAndCloses() {
            Host host = Game.Start();
            host.Handle("dialog InviteFriends");
            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap InviteFriendsInviteButton"));
            Assert.Single(FB.AppRequests);

            host.Handle("dialog InviteFriends");
            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap InviteFriendsCloseButton"));
            host.Handle("dialog InviteFriends");
            // Closing with the button and with back leaves the single request from the first round
            // unchanged.
            Main.Instance.DialogStateManager.OnAction(DialogAction.BackButton, null);
            Assert.Null(Main.Instance.DialogStateManager.CurrentState);
            Assert.Single(FB.AppRequests);
        }
    }
}
