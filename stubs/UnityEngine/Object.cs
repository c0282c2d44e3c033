// Stand-in for the engine (UnityEngine), which can't be had here: objects, components and behaviours,
// with only the members the game's scripts and its host call. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed, bNull = (object)b == null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Does nothing in this stub, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.sObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents).OfType<T>().ToArray();
        }

        /// <summary>
        /// Acts at once in this stub, so the object reads as null right after the call, whereas
        /// Unity delays the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (obj == null)
                return;
            if ((object)go == null)
            {
                Component component = (Component)obj;
                component.gameObject.mComponents.Remove(component);
                Engine.Call(component, "OnDestroy");
                component.mDestroyed = true;
                return;
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
                Destroy(child.gameObject);
            foreach (Component component in go.mComponents)
                Engine.Call(component, "OnDestroy");
            go.transform.parent = null;
            go.mDestroyed = go.transform.mDestroyed = true;
            go.mComponents.ForEach(c => c.mDestroyed = true);
            GameObject.sObjects.Remove(go);
        }

        // Clones a GameObject with its children and its components' fields; references into the
        // original point at the clone's parts. The clone is active, as one made from a prefab.
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Clone((GameObject)original, null, map);
            clone.name = original.name + "(Clone)";
            clone.mActive = true;
            foreach (Component component in map.Values.OfType<Component>())
                for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object target = f.GetValue(component) as Object;
                        if ((object)target != null && map.ContainsKey(target))
                            f.SetValue(component, map[target]);
                    }
            foreach (MonoBehaviour behaviour in clone.GetComponentsInChildren<MonoBehaviour>())
                if (behaviour.gameObject.activeInHierarchy)
                    Engine.Call(behaviour, "Awake");
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name);
            clone.mActive = original.mActive;
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.mComponents)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                MonoBehaviour behaviour = copy as MonoBehaviour;
                if ((object)behaviour != null)
                {
                    behaviour.mRoutines = new List<IEnumerator>();
                    behaviour.mStarted = false;
                }
                clone.mComponents.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in original.transform.mChildren)
                Clone(child.gameObject, clone.transform, map);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> sObjects = new List<GameObject>();
        internal List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        public Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            sObjects.Add(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only sets the flag in this stub, whereas Unity also calls OnEnable or OnDisable on the
        /// object's behaviours, and Awake when it first becomes active.
        /// </summary>
        public void SetActive(bool value) { mActive = value; }

        // Every object here can be drawn, so a renderer is added where none is yet.
        public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>
        /// Matches an exact name only in this stub, whereas Unity also accepts a path through the
        /// hierarchy written with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return sObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            if (activeInHierarchy)
                Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return mComponents.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return mComponents.OfType<T>().Concat(transform.mChildren.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        // Every object here can be drawn, so a renderer is added where none is yet.
        public Renderer renderer { get { return gameObject.renderer; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    // Positions without rotation: a child's position is its parent's plus its local position.
    public class Transform : Component
    {
        internal List<Transform> mChildren = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 world = position;
                if (mParent != null)
                    mParent.mChildren.Remove(this);
                mParent = value;
                if (value != null)
                    value.mChildren.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<IEnumerator> mRoutines = new List<IEnumerator>();
        internal bool mStarted;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine to its first yield now; Engine steps it once a frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                mRoutines.Add(routine);
        }
    }
}
