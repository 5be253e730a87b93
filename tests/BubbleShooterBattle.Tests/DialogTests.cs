/*
 * Checks that the YouLeft dialog opens on request and that its close button dismisses it, after
 * which the button can no longer be tapped.
 */
using Player;
using Xunit;

namespace BubbleShooterBattle.Tests {
    public class DialogTests {
        [Fact]
        public void YouLeftCloseButtonClosesIt() {
            Host host = Game.Start();
            Assert.Equal("state: SignInState, dialog: YouLeftDialog", host.Handle("dialog YouLeft"));

            Assert.Equal("state: SignInState, dialog: none", host.Handle("tap YouLeftCloseButton"));
            Assert.Throws<System.ArgumentException>(() => host.Tap("YouLeftCloseButton"));
        }
    }
}
