/*
 * Shows row data through the cells already placed under the ScrollRect's content and hides the
 * cells it has no row for. Count and the indexer read the rows last given to SetRows, which are
 * empty at first. Every child of the content must carry an AbstractCellController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renrebex.UI {
    /// <summary>A scrolled list of rows; each cell under the content shows one row, and unused cells hide.</summary>
    public class ScrollViewController : UIBehaviour {
        [SerializeField]
        private ScrollRect ScrollRect;

        private IList<AbstractCellData> Rows = new List<AbstractCellData>();

        public ScrollRect GetScrollRect() {
            return ScrollRect;
        }

        public RectTransform GetContent() {
            return ScrollRect.content;
        }

        public int Count {
            get { return Rows.Count; }
        }

        public AbstractCellData this[int index] {
            get { return Rows[index]; }
        }

        public void SetRows(IList<AbstractCellData> rows) {
            Rows = rows;
            RectTransform content = GetContent();
            // With 3 rows and 5 cells, cells 0 to 2 show rows 0 to 2 and cells 3 and 4 hide; rows
            // past the cell count get no cell.
            for (int i = 0; i < content.childCount; i++) {
                AbstractCellController cell = content.GetChild(i).GetComponent<AbstractCellController>();
                cell.gameObject.SetActive(i < rows.Count);
                if (i < rows.Count) {
                    cell.UpdateCell(rows[i]);
                }
            }
        }
    }
}
