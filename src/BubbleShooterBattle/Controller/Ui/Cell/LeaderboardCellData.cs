using Renrebex.UI;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.UI.Cell {
    /// <summary>A leaderboard row; the list's fills borrow its background color.</summary>
    public class LeaderboardCellData : AbstractCellData {
        public Color BackgroundColor;
    }
}
