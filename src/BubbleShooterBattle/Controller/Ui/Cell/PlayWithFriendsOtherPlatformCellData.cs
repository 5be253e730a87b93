namespace Renrebex.BubbleShooterBattle.Controller.UI.Cell {

    using Renrebex.BubbleShooterBattle.Models;
    using Renrebex.UI;

    /// <summary>
    /// Data describing the content of a PlayWithFriendsOtherPlatform cell.
    /// </summary>
    public class PlayWithFriendsOtherPlatformCellData : AbstractCellData {

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayWithFriendsOtherPlatformCellData"/> class.
        /// </summary>
        /// <param name="user">The player represented by this cell.</param>
        public PlayWithFriendsOtherPlatformCellData(BSBFriendlyUser user) {
            // Stored as given; a null user is not rejected here, so cells reading User must cope
            // with it.
            this.User = user;
        }

        /// <summary>
        /// Gets the player represented by this cell.
        /// </summary>
        /// <value>The player.</value>
        public BSBFriendlyUser User { get; private set; }

    }

}
