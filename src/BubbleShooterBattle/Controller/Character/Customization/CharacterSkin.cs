/*
 * Holds per-skin data as serialized fields: head, body and eye materials, pairs of expression
 * names with override names, and scales for the eyes and mouth in expressions.
 */
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Character.Customization
{
    public class CharacterSkin : MonoBehaviour
    {
        public Material HeadMaterial = null;
        public Material BodyMaterial = null;
        public Material EyesMaterial = null;

        public ExpressionOverride[] ExpressionOverrides = new ExpressionOverride[0];

        public Vector3 ExpressionLeftEyeScale = Vector3.one;
        public Vector3 ExpressionRightEyeScale = Vector3.one;
        public Vector3 ExpressionMouthScale = Vector3.one;

        [System.Serializable]
        public class ExpressionOverride
        {
            public string Name;
            public string OverrideName;
        }
    }
}
