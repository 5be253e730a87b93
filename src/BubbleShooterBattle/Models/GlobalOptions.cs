using Renrebex.Util;

namespace Renrebex.BubbleShooterBattle.Models {
    public class GlobalOptions {
        /// <summary>How far the server's clock is ahead of this machine's, in milliseconds.</summary>
        public static long ServerTimeOffset;

        /// <summary>The server's time in milliseconds since 1970 UTC.</summary>
        public static long ServerTime {
            get { return TimeUtils.CurrentTimeMillis + ServerTimeOffset; }
        }

        public BSBFriendlyUser LocalUser = new BSBFriendlyUser();

        /// <summary>The opponent of a friendly match; its Pid is empty while there is none.</summary>
        public BSBFriendlyUser RemoteFriendlyUser = new BSBFriendlyUser();

        /// <summary>Server time when the challenge friends dialog was last seen.</summary>
        public long ChallengeFriendsTimestamp;
    }
}
