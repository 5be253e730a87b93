using Renrebex.Event;
using SimpleJSON;

namespace Renrebex.BubbleShooterBattle {
    /// <summary>Holds the grid (remote configuration) data that the grid server sent last.</summary>
    public class GridManager {
        public bool Ready { get; private set; }

        /// <summary>The "data" node of the grid server's answer.</summary>
        public JSONNode JsonData { get; private set; }

        public void OnGridResponse(string response) {
            JsonData = JSON.Parse(response)["data"];
            Ready = true;
            Main.Instance.EventBus.FireEvent((int)EventPhaseBubbles.Default, JsonData);
        }
    }
}
