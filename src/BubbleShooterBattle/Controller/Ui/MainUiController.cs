using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.BubbleShooterBattle.Controller.Ui {
    public class MainUiController : MonoBehaviour {
        /// <summary>Images downloaded so far, by URL.</summary>
        public static readonly Dictionary<string, Texture2D> RawImageCache = new Dictionary<string, Texture2D>();

        /// <summary>Downloads the image once, so that a screen can show it at once later.</summary>
        public static void PreloadRawImage(string url) {
            if (!string.IsNullOrEmpty(url) && !RawImageCache.ContainsKey(url)) {
                RawImageCache[url] = new WWW(url).texture;
            }
        }
    }
}
