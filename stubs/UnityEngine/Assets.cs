// Stand-in for the game engine's assets and components with no behaviour of their own here
// (UnityEngine): there is no renderer, so these only carry their data.
namespace UnityEngine {
    public class Canvas : Behaviour {
    }

    /// <summary>Holds the animation parameters that the code sets.</summary>
    public class Animator : Behaviour {
        private readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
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
