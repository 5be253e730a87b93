namespace Renrebex.Event {
    /// <summary>Event ids of the game's event bus.</summary>
    public enum EventPhaseBubbles {
        /// <summary>Grid data loaded; the event's data is the grid data node.</summary>
        Default
    }
}
