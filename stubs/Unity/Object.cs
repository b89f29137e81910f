// Stand-in for the Unity engine's object model (not the engine): game objects, components and the
// MonoBehaviour messages the project relies on, found by reflection as Unity does. Player.cs runs
// the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }

        internal bool destroyed;

        // A destroyed object reads as false and equals null, as in Unity.
        public static implicit operator bool(Object obj) {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            return (a || b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Searches every object in the scene, inactive ones included, unlike Unity, whose
        /// FindObjectOfType skips inactive objects by default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object {
            return GameObject.all.SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Copies the tree, points the copies' references inside the tree at the copies, gives
        /// each copy its own events, then wakes it.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null) {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, parent, map);
            foreach (var component in map.Values.OfType<Component>()) {
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var value = field.GetValue(component);
                        if (value is UnityEventBase) {
                            field.SetValue(component, Activator.CreateInstance(field.FieldType));
                        } else if (value != null && map.TryGetValue(value, out var mapped)) {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map) {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1)) {
                // MemberwiseClone copies every field, private and unserialized ones included, and
                // shares any referenced object outside the tree with the original, unlike Unity,
                // which copies only serialized state.
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour) {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children) {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Destroys at once, calling OnDestroy on each behaviour of the tree.
        /// </summary>
        public static void DestroyImmediate(Object obj) {
            // Only a GameObject can be passed; a component throws InvalidCastException here,
            // unlike Unity, which destroys just that component.
            var go = (GameObject)obj;
            foreach (var child in go.transform.children.ToList()) {
                DestroyImmediate(child.gameObject);
            }
            foreach (var component in go.components) {
                if (component is MonoBehaviour behaviour && behaviour.awoken) {
                    behaviour.Call("OnDestroy");
                }
                component.destroyed = true;
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            GameObject.all.Remove(go);
        }
    }

    public class GameObject: Object {
        /// <summary>
        /// The scene: every live object that is not a prefab asset.
        /// </summary>
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool isAsset;

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) : this(name, false) {
        }

        internal GameObject(string name, bool isAsset) {
            this.name = name;
            this.isAsset = isAsset;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!isAsset) {
                all.Add(this);
            }
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable runs, and an object activated here is not
        /// woken, so its behaviours get no Awake and the frame loop passes them by, unlike Unity,
        /// which wakes an object on its first activation.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                foreach (var required in require.types.Where(t => !components.Any(t.IsInstanceOfType))) {
                    AddComponent(required);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (!isAsset && activeInHierarchy && component is MonoBehaviour behaviour) {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() {
            if (!activeInHierarchy) {
                return default(T);
            }
            return components.OfType<T>().Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        internal void Wake() {
            if (!activeInHierarchy) {
                return;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (var child in transform.children.ToList()) {
                child.gameObject.Wake();
            }
        }
    }

    public class Component: Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform: Component {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public void SetParent(Transform value) {
            parent?.children.Remove(this);
            parent = value;
            parent?.children.Add(this);
        }

        /// <summary>
        /// Finds a descendant by a path of names such as "a/b".
        /// </summary>
        public Transform Find(string path) {
            var found = this;
            foreach (var name in path.Split('/')) {
                found = found.children.FirstOrDefault(c => c.gameObject.name == name);
                if (found == null) {
                    return null;
                }
            }
            return found;
        }
    }

    public class Behaviour: Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour: Behaviour {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its end at once, nested routines included.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            while (routine.MoveNext()) {
                if (routine.Current is IEnumerator nested) {
                    StartCoroutine(nested);
                }
            }
        }

        internal void Call(string message) {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent: Attribute {
        public Type[] types;

        public RequireComponent(params Type[] types) {
            this.types = types;
        }
    }
}
