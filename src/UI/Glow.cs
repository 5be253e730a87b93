using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.UI {
    /// <summary>A glow around a text, in its effect color.</summary>
    public class Glow : UIBehaviour {
        public Color effectColor;
    }
}
