using UnityEngine.EventSystems;

namespace Renrebex.BubbleShooterBattle.Controller.Dialog {
    /// <summary>The view of a dialog; its dialog state shows and hides it.</summary>
    public class DialogController : UIBehaviour {
    }
}
