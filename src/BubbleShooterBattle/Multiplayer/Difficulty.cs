/*
 * Lists four difficulty levels ordered Easy through Insane, numbered zero to three.
 */
namespace Renrebex.BubbleShooterBattle.Multiplayer {

    public enum Difficulty {
        Easy,
        Normal,
        Hard, 
        Insane
    }
}
