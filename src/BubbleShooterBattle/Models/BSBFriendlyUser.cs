/*
 * Holds one player's shown data; each new instance starts with a Default character rather than a
 * null CharacterDefinition.
 */
namespace Renrebex.BubbleShooterBattle.Models {
    /// <summary>A player as the game shows them.</summary>
    public class BSBFriendlyUser {
        public string Pid;
        public string Name;
        public int Diamonds;
        public int Level;
        public int BattlePoints;
        public CharacterDefinition CharacterDefinition = new CharacterDefinition(CharacterDefinition.Type.Default);
    }
}
