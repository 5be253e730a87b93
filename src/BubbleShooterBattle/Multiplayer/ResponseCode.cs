namespace Renrebex.BubbleShooterBattle.Multiplayer {
    /// <summary>How the game server answered a request.</summary>
    public enum ResponseCode {
        Ok,
        Error
    }
}
