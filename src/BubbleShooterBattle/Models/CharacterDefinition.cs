/*
 * Wraps a character Type chosen at construction; GetId returns it, and since the field is readonly
 * the type never changes afterwards.
 */
namespace Renrebex.BubbleShooterBattle.Models {
    /// <summary>The character a player plays with.</summary>
    public class CharacterDefinition {
        public enum Type {
            Zack,
            Eve,
            Default
        }

        private readonly Type CharacterType;

        public CharacterDefinition(Type characterType) {
            CharacterType = characterType;
        }

        public Type GetId() {
            return CharacterType;
        }
    }
}
