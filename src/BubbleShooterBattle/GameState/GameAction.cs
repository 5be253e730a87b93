namespace Renrebex.BubbleShooterBattle.GameState {
    // Game action button ids.
    public enum GameAction {
        Close,
        Play,
        SignIn
    }
}
