/*
 * Extends the base character controller with per-character presentation data kept in serialized
 * fields. This covers backgrounds, UI and chat colors, shadow points, character-selection offsets
 * and emote sounds, read through index-based getters.
 */
using Renrebex.BubbleShooterBattle.CameraUtil;
using Renrebex.BubbleShooterBattle.Models;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Character
{
    public class MainCharacterController : BaseCharacterController
    {
        [HeaderAttribute("Background")]
		[SerializeField]
        private Background[] Backgrounds;

        [SerializeField]
        private Color UiCloudColor;

        public Color EnergyPopupMistColor;
        public Color PodiumLightsColor;
        public O7AspectRatioFitter CharacterAspectRatioFitter = null;

        /// <summary>
        /// Read every frame by ShadowController. It feeds at most four entries to the shader, so
        /// there must be no more than four here.
        /// </summary>
        public ShadowTransform[] ShadowTransforms;
        public Color ShadowColor;
        public float ShadowCenterSize;

        [HeaderAttribute("Audio")]
        [SerializeField]
        private AudioClip[] MatchEmoteAudioClips = null;

        [SerializeField]
        private string[] ChatKeys = null;

        [HeaderAttribute("CharacterSelection")]
        public Vector3 PositionOffset = new Vector3(0, 0, 0);
        public Quaternion RotationOffset = new Quaternion(0, 0, 0, 0);
        public Vector4 PodiumColorBalance = new Vector4(0, 0, 0, 0);

        [SerializeField]
        [HeaderAttribute("Chat")]
        private Color ChatBubbleBackgroundColor = Color.white;

        [SerializeField]
        private Color ChatBubbleTextColor = Color.black;

        public int BackgroundCount => Backgrounds.Length;

        /// <summary>
        /// index must lie between 0 and BackgroundCount - 1, or the array access throws.
        /// </summary>
        public Background GetBackground(int index)
        {
            return Backgrounds[index];
        }

        [System.Serializable]
        public class Background
        {
            public int GradientY;
            public Color Color = Color.white;
        }

        #region SetAnimationLayers
        /// <summary>
        /// length returns the clip's duration in seconds so the caller can time the emote. The
        /// sound plays as a one-shot through the main audio player.
        /// </summary>
        public void PlayMatchEmote(int index, out float length)
        {
            length = MatchEmoteAudioClips[index].length;
            Main.Instance.MainAudioPlayer.PlayOneShotSoundSFX(MatchEmoteAudioClips[index]);
        }
        #endregion SetAnimationLayers

        #region LocalChat
        /// <summary>
        /// index must be within ChatKeys.
        /// </summary>
        public string GetChatKey(int index)
        {
            return ChatKeys[index];
        }

        public Color GetChatBackgroundBubble()
        {
            return ChatBubbleBackgroundColor;
        }

        public Color GetChatTextBubble()
        {
            return ChatBubbleTextColor;
        }
        #endregion LocalChat

        public Color GetUiCloudColor()
        {
            return UiCloudColor;
        }

        /// <summary>
        /// Radius must be non-zero because ShadowController sends 1 / Radius to the shader.
        /// </summary>
        [System.Serializable]
        public class ShadowTransform
        {
            public Transform Transform;
            public float Radius;
        }
    }
}
