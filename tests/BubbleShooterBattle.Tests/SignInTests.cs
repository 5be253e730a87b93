/*
 * Covers the sign-in screen. Tapping sign in logs in with Facebook and reaches home. First-start
 * tracking fires once per install. Entering sign-in closes an open dialog, and leaving sign-in
 * stops it from reacting to later sign-ins.
 */
using System.Linq;
using Player;
using Renrebex.Analytics.Tracking;
using Renrebex.BubbleShooterBattle;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class SignInTests {
        [Fact]
        public void TapOnSignInSignsInAndReachesHome() {
            Host host = Game.Start();
            Assert.Equal("state: SignInState, dialog: none", host.Status());

            Assert.Equal("state: HomeState, dialog: none", host.Handle("tap SignInButton"));
            Assert.True(Main.Instance.SocialManager.IsLoggedInWithFb);
        }

        [Fact]
        public void FirstStartIsTrackedOnceAcrossTwoStarts() {
            Game.Start();
            Assert.Single(TrackingPlugin.Sent, e => e.Action == "first-start-screen");

            // A second start that is not a fresh install sends and queues nothing.
            Game.Start(freshInstall: false);
            Assert.Empty(TrackingPlugin.Sent);
            Assert.Empty(TrackingPlugin.Queued);
        }

        [Fact]
        public void EnteringSignInClosesAnOpenDialog() {
            Host host = Game.Start();
            host.Handle("tap SignInButton");
            Assert.Equal("state: HomeState, dialog: YouLeftDialog", host.Handle("dialog YouLeft"));

            Assert.Equal("state: SignInState, dialog: none", host.Handle("state SignIn"));
        }

        [Fact]
        public void LeavingSignInStopsListeningForSignIn() {
            Host host = Game.Start();
            host.Handle("tap SignInButton");
            host.Handle("state SignIn");
            host.Handle("state Home");
            // With the current state set to null, a later SignIn must leave the machine where it
            // is. That shows the sign-in listener was removed on exit.
            Main.Instance.GameStateManager.ChangeState(null);

            Main.Instance.SocialManager.SignIn();

            Assert.Null(Main.Instance.GameStateManager.CurrentState);
        }
    }
}
