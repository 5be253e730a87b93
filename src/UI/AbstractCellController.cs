using UnityEngine;

namespace Renrebex.UI {
    /// <summary>A cell of a ScrollViewController: shows one row.</summary>
    public abstract class AbstractCellController : MonoBehaviour {
        internal virtual void UpdateCell(AbstractCellData data) {
        }
    }
}
