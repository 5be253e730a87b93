/*
 * Keeps a set of reasons to wait, and keeps its object active exactly while that set is non-empty.
 * Showing the same reason twice stores it once, so a single Hide clears it.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Renrebex.BubbleShooterBattle.Controller.Dialog {
    /// <summary>The waiting dialog: shown while any reason waits.</summary>
    public class InProgressDialogController : UIBehaviour {
        public enum WaitingFor {
            TournamentLoading
        }

        private readonly HashSet<WaitingFor> Reasons = new HashSet<WaitingFor>();

        public bool IsActive {
            get { return Reasons.Count > 0; }
        }

        public void Show(WaitingFor reason) {
            Reasons.Add(reason);
            gameObject.SetActive(true);
        }

        public void Hide(WaitingFor reason) {
            Reasons.Remove(reason);
            gameObject.SetActive(IsActive);
        }
    }
}
