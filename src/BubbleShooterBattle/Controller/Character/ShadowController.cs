/*
 * Fits a flat shadow mesh under the main character's shadow points on each LateUpdate and passes
 * those points to the shadow shader. A bounds box is grown around a sphere at every point plus a
 * sphere at their average. The mesh is moved under that box at its own height and scaled to cover
 * it. Each point's position and inverse radius, and then the center, are written to shader
 * vectors.
 */
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Character
{
    public class ShadowController : MonoBehaviour
    {
        #region Members
        public MainCharacterController MainCharacterController;
        public float CenterRadius = 3.3f;
        /// <summary>
        /// Five property IDs fill one slot per shadow point plus one for the center, so at most
        /// four shadow points fit.
        /// </summary>
        private int[] PositionAndRadiusIDs = new int[5];
        #endregion Members

        #region MonoBehaviour
        private void Awake()
        {
            for (var i = 0; i < PositionAndRadiusIDs.Length; ++i)
            {
                PositionAndRadiusIDs[i] = Shader.PropertyToID(string.Format("_PositionAndRadius{0}", i));
            }
        }

        private void LateUpdate()
        {
            if (MainCharacterController == null)
            {
                return;
            }

            if (MainCharacterController.ShadowTransforms.Length == 0)
            {
                return;
            }

            // Calculate shadow size.
            var totalCenter = Vector3.zero;
            // Starts at the first point, not at the world origin, so the origin is not encapsulated.
            var shadowBounds = new Bounds(MainCharacterController.ShadowTransforms[0].Transform.position, Vector3.zero);

            for (var i = 0; i < MainCharacterController.ShadowTransforms.Length; ++i)
            {
                var shadowTransform = MainCharacterController.ShadowTransforms[i];
                var radius = shadowTransform.Radius;
                var bounds = new Bounds(shadowTransform.Transform.position, Vector3.one * radius * 2);

                shadowBounds.Encapsulate(bounds);
                totalCenter += shadowTransform.Transform.position;
            }

            var centerBounds = new Bounds(totalCenter / MainCharacterController.ShadowTransforms.Length, Vector3.one * CenterRadius * 2);
            shadowBounds.Encapsulate(centerBounds);

            // Apply scaling to shadow mesh.
            Vector3 center = shadowBounds.center;
            // Keeps the shadow's own height and takes only x and z from the box.
            Vector3 position = new Vector3(center.x, transform.position.y, shadowBounds.center.z);
            Bounds localBounds = GetComponent<MeshFilter>().sharedMesh.bounds;
            Vector3 positionToCenter = position + localBounds.center;

            Vector3 centerToMin = shadowBounds.min - positionToCenter;
            Vector3 centerToMax = shadowBounds.max - positionToCenter;

            // Doubling the larger side distance gives a span centered on position that reaches
            // both edges. Example: box x from -2 to 4, position x 1 and mesh center 0 give
            // distances 3 and 3, a width of 6, and a local scale of 0.6 for a mesh 10 wide.
            var scaleX = Mathf.Max(Mathf.Abs(centerToMin.x), Mathf.Abs(centerToMax.x)) * 2;
            var scaleZ = Mathf.Max(Mathf.Abs(centerToMin.z), Mathf.Abs(centerToMax.z)) * 2;

            transform.position = position;
            transform.localScale = new Vector3(scaleX / localBounds.size.x, 1, scaleZ / localBounds.size.z);

            // Update shader.
            var shadowCount = MainCharacterController.ShadowTransforms.Length;

            for (var i = 0; i < MainCharacterController.ShadowTransforms.Length; ++i)
            {
                var shadowTransform = MainCharacterController.ShadowTransforms[i];
                var positionAndRadius = (Vector4) shadowTransform.Transform.position;
                var radius = shadowTransform.Radius;

                // w carries the inverse radius.
                positionAndRadius.w = 1 / radius;

                renderer.material.SetVector(PositionAndRadiusIDs[i], positionAndRadius);
            }

            totalCenter /= shadowCount;
            var positionAndSize = new Vector4(totalCenter.x, totalCenter.y, totalCenter.z, 1 / CenterRadius);

            // The center goes in the slot after the last point.
            renderer.material.SetVector(PositionAndRadiusIDs[shadowCount], positionAndSize);
        }
        #endregion MonoBehaviour
    }
}
