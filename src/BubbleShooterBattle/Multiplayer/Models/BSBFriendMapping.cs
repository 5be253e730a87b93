namespace Renrebex.BubbleShooterBattle.Multiplayer.Models {
    /// <summary>A social network friend mapped to the game's player id.</summary>
    public class BSBFriendMapping {
        public string Pid;
        public string SocialId;
    }
}
