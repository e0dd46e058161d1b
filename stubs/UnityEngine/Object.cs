// Stand-in for Unity's engine objects (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): the hierarchy, activation, components and their messages, as far as
// the game's scripts use them. Not Unity: it draws nothing; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>
    /// Objects form a tree through Transform's parent and children lists. Changes to activity,
    /// parent, enabled state and added components are passed to Engine, which sends the messages.
    /// Destroy only queues the object, and Engine marks and detaches it at the end of the frame.
    /// </summary>
    public class Object {
        internal bool destroyed;
        private string mName = string.Empty;

        public virtual string name {
            get { return mName; }
            set { mName = value; }
        }

        internal virtual bool IsDestroyed() {
            return destroyed;
        }

        private static bool IsNull(Object o) {
            return ReferenceEquals(o, null) || o.IsDestroyed();
        }

        public static bool operator ==(Object a, Object b) {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : (other == null && IsNull(this));
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) {
            Engine.QueueDestroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object {
            return (T)Engine.Instantiate(original);
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool mActiveSelf = true;
        private readonly Transform mTransform;

        public GameObject() : this("GameObject") {
        }

        public GameObject(string name) {
            this.name = name;
            // Every GameObject gets a RectTransform here, where a new GameObject in Unity has a
            // plain Transform.
            mTransform = new RectTransform();
            mTransform.gameObject = this;
            components.Add(mTransform);
            Engine.AddRoot(this);
        }

        public Transform transform {
            get { return mTransform; }
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy {
            get {
                if (!mActiveSelf || destroyed) {
                    return false;
                }
                Transform p = mTransform.parent;
                return ReferenceEquals(p, null) ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value) {
            if (value == mActiveSelf) {
                return;
            }
            bool before = activeInHierarchy;
            mActiveSelf = value;
            Engine.OnActiveChanged(this, before);
        }

        public T GetComponent<T>() where T : class {
            foreach (Component c in components) {
                if (c is T t && !c.destroyed) {
                    return t;
                }
            }
            return null;
        }

        /// <summary>Self first, then the children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>() where T : class {
            if (!activeInHierarchy) {
                return null;
            }
            T own = GetComponent<T>();
            if (own != null) {
                return own;
            }
            foreach (Transform child in mTransform.children) {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            Engine.OnComponentAdded(c);
        }

        /// <summary>Finds an active object in the scene by name.</summary>
        public static GameObject Find(string name) {
            return Engine.Find(name);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool IsDestroyed() {
            return destroyed || (!ReferenceEquals(gameObject, null) && gameObject.destroyed);
        }

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) {
            SetParent(p, true);
        }

        /// <summary>Moves the object under p (null: the scene root), keeping its world position.</summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            if (ReferenceEquals(p, mParent)) {
                return;
            }
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (!ReferenceEquals(mParent, null)) {
                mParent.children.Remove(this);
            } else {
                Engine.RemoveRoot(gameObject);
            }
            mParent = p;
            if (!ReferenceEquals(p, null)) {
                p.children.Add(this);
            } else {
                Engine.AddRoot(gameObject);
            }
            if (worldPositionStays) {
                position = world;
            }
            Engine.OnActiveChanged(gameObject, before);
        }

        public Vector3 position {
            // Only parent positions are added, while Unity also applies each parent's scale and
            // rotation: a parent at x 10 with scale 2 and a local x of 1 gives 11 here and 12 in
            // Unity.
            get { return ReferenceEquals(mParent, null) ? localPosition : mParent.position + localPosition; }
            set { localPosition = ReferenceEquals(mParent, null) ? value : value - mParent.position; }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>A child by name, active or not.</summary>
        public Transform Find(string n) {
            // Matches only direct children by exact name, while Unity's Transform.Find also
            // accepts a slash-separated path.
            foreach (Transform child in children) {
                if (child.name == n) {
                    return child;
                }
            }
            return null;
        }

        /// <summary>No rotation is kept, so directions stay as they are.</summary>
        public Vector3 TransformDirection(Vector3 direction) {
            return direction;
        }

        public IEnumerator GetEnumerator() {
            return new List<Transform>(children).GetEnumerator();
        }
    }

    public class RectTransform : Transform {
    }

    public class Behaviour : Component {
        private bool mEnabled = true;
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        public bool enabled {
            get { return mEnabled; }
            set {
                if (mEnabled == value) {
                    return;
                }
                mEnabled = value;
                Engine.OnEnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour {

        public Coroutine StartCoroutine(IEnumerator routine) {
            return Engine.StartCoroutine(this, routine);
        }
    }
}
