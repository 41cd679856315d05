// A plain stand-in for the game engine: objects, components, behaviours and their tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Base of what a scene holds; makes and removes objects.
    /// </summary>
    public class Object {
        public string name;

        /// <summary>
        /// Copies the whole tree; references that led inside it point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object v = f.GetValue(c);
                        if (v is Array a) {
                            a = (Array)a.Clone();
                            for (int i = 0; i < a.Length; i++) {
                                if (a.GetValue(i) is Object o && map.ContainsKey(o)) { a.SetValue(map[o], i); }
                            }
                            f.SetValue(c, a);
                        }
                        else if (v is Object o && map.ContainsKey(o)) { f.SetValue(c, map[o]); }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, GameObject parent, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name, parent);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.turn = original.transform.turn;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // while Unity's Instantiate copies only serialized fields.
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour m) { m.started = false; m.routines = new List<MonoBehaviour.Routine>(); }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children.ToList()) { Copy(child.gameObject, copy, map); }
            return copy;
        }

        /// <summary>
        /// The tree leaves the scene at once here, where Unity destroys only after the current
        /// Update loop; and because of the cast, passing a component throws, where Unity accepts
        /// components and destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) {
            foreach (GameObject o in ((GameObject)obj).Tree()) {
                o.destroyed = true;
                Loop.objects.Remove(o);
            }
        }

        public static T[] FindObjectsOfType<T>() {
            return Loop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    /// <summary>
    /// An object of the scene: a transform, a tag and components.
    /// </summary>
    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public bool destroyed;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null) {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent?.transform;
            Loop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() {
            return Tree().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// This object, then its descendants.
        /// </summary>
        public IEnumerable<GameObject> Tree() {
            yield return this;
            foreach (Transform child in transform.children.ToList()) {
                foreach (GameObject o in child.gameObject.Tree()) { yield return o; }
            }
        }
    }

    /// <summary>
    /// A part of an object.
    /// </summary>
    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Place, turn about z (degrees) and scale; a child follows its parent's place and turn.
    /// </summary>
    public class Transform : Component {
        public Vector3 localPosition;
        public float turn;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public List<Transform> children = new List<Transform>();
        Transform holder;

        public Transform parent {
            get => holder;
            set { holder?.children.Remove(this); holder = value; value?.children.Add(this); }
        }

        public Vector3 position {
            // The parent's scale is ignored here, while Unity's world position also applies the
            // parent's localScale.
            get => parent == null ? localPosition : Turn(localPosition, parent.rotation.angle, parent.position);
            set => localPosition = parent == null ? value : Turn(new Vector3(value.x - parent.position.x, value.y - parent.position.y, value.z), -parent.rotation.angle, new Vector3(0, 0, 0));
        }

        public Quaternion rotation {
            get => new Quaternion((parent == null ? 0 : parent.rotation.angle) + turn);
            set => turn = value.angle - (parent == null ? 0 : parent.rotation.angle);
        }

        /// <summary>
        /// Turns the object so that its up axis lies along the vector.
        /// </summary>
        public Vector3 up {
            set => rotation = new Quaternion((float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI));
        }

        static Vector3 Turn(Vector3 v, float degrees, Vector3 plus) {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)) + plus.x, (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)) + plus.y, v.z + plus.z);
        }
    }

    /// <summary>
    /// A script: the loop sends it messages by name and runs its coroutines.
    /// </summary>
    public class MonoBehaviour : Component {
        /// <summary>
        /// A running coroutine and what it waits on since which frame.
        /// </summary>
        public class Routine {
            public IEnumerator it;
            public object wait;
            public int since;
        }

        public bool started;
        public List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator it) {
            var r = new Routine { it = it };
            routines.Add(r);
            Step(r);
        }

        public void StopAllCoroutines() {
            routines.Clear();
        }

        /// <summary>
        /// Runs the coroutine up to its next yield; drops it when it ends.
        /// </summary>
        public void Step(Routine r) {
            if (r.it.MoveNext()) {
                r.wait = r.it.Current;
                r.since = Loop.frame;
            }
            else {
                routines.Remove(r);
            }
        }
    }
}
