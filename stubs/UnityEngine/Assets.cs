// Stand-in for the game engine's assets and components with no behaviour of their own here
// (UnityEngine): there is no renderer, so these only carry their data.
namespace UnityEngine {
    public class Canvas : Behaviour {
    }

    public class Sprite : Object {
    }

    public class Material : Object {
    }

    public class Texture2D : Object {
        public int width;
        public int height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class TextAsset : Object {
        public string text { get; private set; }

        public TextAsset(string text) {
            this.text = text;
        }
    }
}
