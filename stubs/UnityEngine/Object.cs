// Stand-in for the game engine's scene objects (UnityEngine): a plain object tree that the
// project's code and the example's scene run on. Not the engine; only the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Destruction happens at once here, detaching the object from its parent and removing the
        /// component straight away, unlike Unity, which defers Destroy until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject gameObject) {
                gameObject.transform.parent = null;
                gameObject.DestroyTree();
            } else if (obj is Component component) {
                component.gameObject.Components.Remove(component);
                EngineHost.Destroyed(component);
            }
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> Components = new List<Component>();
        private bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, new Type[0]) {
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
                AddComponent(type);
            }
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
            if (activeInHierarchy) {
                AwakeTree();
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            if (transform != null && activeInHierarchy) {
                EngineHost.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>() {
            return Components.OfType<T>().FirstOrDefault();
        }

        internal void AwakeTree() {
            foreach (Component component in Components.ToArray()) {
                EngineHost.Awake(component);
            }
            foreach (Transform child in transform.Children.ToArray()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.AwakeTree();
                }
            }
        }

        internal void DestroyTree() {
            foreach (Transform child in transform.Children.ToArray()) {
                child.gameObject.DestroyTree();
            }
            foreach (Component component in Components) {
                EngineHost.Destroyed(component);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get { return parentTransform; }
            // Reparenting here leaves position and localScale as they are, so the world scale can
            // change; Unity's parent setter keeps the world position, rotation and scale by
            // adjusting the local values.
            set {
                if (parentTransform != null) {
                    parentTransform.Children.Remove(this);
                }
                parentTransform = value;
                if (value != null) {
                    value.Children.Add(this);
                    if (gameObject.activeInHierarchy) {
                        gameObject.AwakeTree();
                    }
                }
            }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index) {
            return Children[index];
        }

        /// <summary>Finds a child by name, or by a path of names split by '/'; inactive ones too.</summary>
        public Transform Find(string path) {
            Transform found = this;
            foreach (string part in path.Split('/')) {
                found = found.Children.FirstOrDefault(child => child.gameObject.name == part);
                if (found == null) {
                    return null;
                }
            }
            return found;
        }

        internal Vector3 lossyScale {
            get {
                Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 offsetMin {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] corners) {
            // This stub has no anchors or rotation, so the rect is sizeDelta times lossyScale,
            // placed by pivot around position; in Unity the rect size also depends on the anchors,
            // and the corners follow rotation.
            Vector3 scale = lossyScale;
            float width = sizeDelta.x * scale.x;
            float height = sizeDelta.y * scale.y;
            float left = position.x - pivot.x * width;
            float bottom = position.y - pivot.y * height;
            corners[0] = new Vector3(left, bottom, position.z);
            corners[1] = new Vector3(left, bottom + height, position.z);
            corners[2] = new Vector3(left + width, bottom + height, position.z);
            corners[3] = new Vector3(left + width, bottom, position.z);
        }
    }
}
