// Stand-in for the game engine's downloads (UnityEngine.WWW): there is no network here, so a
// download gives a blank placeholder texture.
namespace UnityEngine {
    public class WWW {
        public readonly string url;

        public WWW(string url) {
            this.url = url;
        }

        public Texture2D texture {
            get { return new Texture2D(1, 1) { name = url }; }
        }
    }
}
