using UnityEngine;
using UnityEngine.UI;
using Rank = Core.Import.BubbleShooterBattle.BubbleShooterBattleData.Rank;

namespace Renrebex.BubbleShooterBattle.Controller.Ui {
    /// <summary>Shows a rank's icon in the Image beside it.</summary>
    public class RankIconController : MonoBehaviour {
        /// <summary>One icon a rank, by rank id.</summary>
        [SerializeField]
        private Sprite[] RankIcons;

        public void SetIcon(Rank rank) {
            GetComponent<Image>().sprite = RankIcons[rank.Id];
        }
    }
}
