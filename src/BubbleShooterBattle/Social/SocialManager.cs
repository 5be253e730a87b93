using Facebook.Unity;

namespace Renrebex.BubbleShooterBattle.Social {
    public class SocialManager {
        public delegate void OnSignInDelegate(bool success);

        /// <summary>Tells the result of each sign-in.</summary>
        public event OnSignInDelegate OnSignIn;

        public bool IsLoggedInWithFb {
            get { return FB.IsLoggedIn; }
        }

        /// <summary>Whether the game's own invite dialog is used instead of Facebook's; off by default.</summary>
        public bool IsCustomFBInviteEnabled { get; set; }

        public void SignIn() {
            FB.LogIn(success => {
                if (OnSignIn != null) {
                    OnSignIn(success);
                }
            });
        }

        /// <summary>Invites the player's Facebook friends with an app request.</summary>
        public void InviteFacebookFriends() {
            FB.AppRequest("Come and battle me with bubbles!");
        }
    }
}
