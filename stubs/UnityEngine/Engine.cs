// Stand-in for Unity's player loop: not part of Unity's API. It keeps the scene's root objects,
// sends the MonoBehaviour messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable), runs
// coroutines and tweens, destroys at the end of a frame and copies prefabs. The console Player
// builds the scene, calls LoadScene and then Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// Shared static lists carry the whole loop. Outside a build, changes to activity and enabled
    /// state and newly added components reach it through the notify methods, which send Awake,
    /// OnEnable and OnDisable at once. LoadScene ends the build and wakes the roots. Each Frame
    /// sends Start, then FixedUpdate and Update, runs due coroutines and tweens, and only then
    /// applies queued destroys.
    /// </summary>
    public static class Engine {
        private static readonly List<GameObject> sRoots = new List<GameObject>();
        private static readonly List<Object> sDestroyQueue = new List<Object>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
        private static bool sBuilding;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>While building, objects and components are made without messages.</summary>
        public static void BeginBuild() {
            sBuilding = true;
        }

        /// <summary>Takes a built object out of the scene and keeps it as a prefab under folder.</summary>
        public static void AddPrefab(string folder, GameObject prefab) {
            prefab.isAsset = true;
            RemoveRoot(prefab);
            Resources.Register(folder, prefab);
        }

        /// <summary>Ends the build and wakes every active object, as a scene load does.</summary>
        public static void LoadScene() {
            sBuilding = false;
            foreach (GameObject root in new List<GameObject>(sRoots)) {
                Activate(root);
            }
        }

        /// <summary>One frame of Time.fixedDeltaTime: Start, FixedUpdate, Update, coroutines, tweens, destroys.</summary>
        public static void Frame() {
            Time.time += Time.deltaTime;
            List<Behaviour> behaviours = ActiveBehaviours();
            foreach (Behaviour b in behaviours) {
                if (!b.started && IsRunning(b)) {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here because the step is fixed, while Unity
            // may run it zero or several times in one frame to keep up with real time.
            foreach (string message in new[] { "FixedUpdate", "Update" }) {
                foreach (Behaviour b in ActiveBehaviours()) {
                    if (b.started && IsRunning(b)) {
                        Send(b, message);
                    }
                }
            }
            foreach (Coroutine co in new List<Coroutine>(sCoroutines)) {
                if (sCoroutines.Contains(co) && Time.time >= co.resumeAt) {
                    Step(co);
                }
            }
            DG.Tweening.TweenRunner.Update(Time.deltaTime);
            FlushDestroys();
        }

        internal static void AddRoot(GameObject go) {
            if (!go.isAsset && !sRoots.Contains(go)) {
                sRoots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go) {
            sRoots.Remove(go);
        }

        internal static GameObject Find(string name) {
            foreach (GameObject root in sRoots) {
                GameObject found = FindIn(root, name);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindIn(GameObject go, string name) {
            if (!go.activeInHierarchy) {
                return null;
            }
            if (go.name == name) {
                return go;
            }
            foreach (Transform child in go.transform.children) {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Every active object below the roots, depth first.</summary>
        public static List<GameObject> ActiveObjects() {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in new List<GameObject>(sRoots)) {
                Collect(root, list);
            }
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list) {
            if (!go.activeInHierarchy) {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children) {
                Collect(child.gameObject, list);
            }
        }

        private static List<Behaviour> ActiveBehaviours() {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in ActiveObjects()) {
                foreach (Component c in go.components) {
                    if (c is Behaviour b && HasAnyMessage(b)) {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static bool IsRunning(Behaviour b) {
            return !b.IsDestroyed() && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void OnComponentAdded(Component c) {
            if (!sBuilding && c is Behaviour b && c.gameObject.activeInHierarchy) {
                Wake(b);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool before) {
            if (sBuilding) {
                return;
            }
            bool now = go.activeInHierarchy;
            if (!before && now) {
                Activate(go);
            } else if (before && !now) {
                Deactivate(go);
            }
        }

        internal static void OnEnabledChanged(Behaviour b) {
            if (sBuilding || !b.gameObject.activeInHierarchy) {
                return;
            }
            if (b.enabled) {
                Wake(b);
            } else if (b.enableCalled) {
                b.enableCalled = false;
                Send(b, "OnDisable");
            }
        }

        private static void Activate(GameObject go) {
            if (!go.activeInHierarchy) {
                return;
            }
            foreach (Component c in new List<Component>(go.components)) {
                if (c is Behaviour b && go.activeInHierarchy) {
                    Wake(b);
                }
            }
            foreach (Transform child in new List<Transform>(go.transform.children)) {
                if (child.gameObject.activeSelf) {
                    Activate(child.gameObject);
                }
            }
        }

        private static void Wake(Behaviour b) {
            if (!b.awoken) {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy && !b.IsDestroyed()) {
                b.enableCalled = true;
                Send(b, "OnEnable");
            }
        }

        private static void Deactivate(GameObject go) {
            foreach (Transform child in new List<Transform>(go.transform.children)) {
                Deactivate(child.gameObject);
            }
            foreach (Component c in new List<Component>(go.components)) {
                if (c is Behaviour b && b.enableCalled) {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
            }
            sCoroutines.RemoveAll(co => ReferenceEquals(co.owner.gameObject, go));
        }

        private static bool HasAnyMessage(Behaviour b) {
            Type t = b.GetType();
            return Lookup(t, "Start") != null || Lookup(t, "Update") != null || Lookup(t, "FixedUpdate") != null;
        }

        private static MethodInfo Lookup(Type type, string message) {
            if (sMessages.TryGetValue((type, message), out MethodInfo found)) {
                return found;
            }
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType) {
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            sMessages[(type, message)] = m;
            return m;
        }

        /// <summary>Calls a message by name; an exception is logged, as Unity does, and the frame goes on.</summary>
        private static void Send(Behaviour b, string message) {
            MethodInfo m = Lookup(b.GetType(), message);
            if (m == null) {
                return;
            }
            try {
                m.Invoke(b, null);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return co;
            }
            sCoroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co) {
            bool more;
            try {
                more = co.routine.MoveNext();
            } catch (Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (!more) {
                sCoroutines.Remove(co);
                return;
            }
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeAt = Time.time + (wait == null ? 0 : wait.seconds) + Time.deltaTime / 2;
        }

        internal static void QueueDestroy(Object obj) {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !sDestroyQueue.Contains(obj)) {
                sDestroyQueue.Add(obj);
            }
        }

        private static void FlushDestroys() {
            while (sDestroyQueue.Count > 0) {
                Object obj = sDestroyQueue[0];
                sDestroyQueue.RemoveAt(0);
                if (obj.destroyed) {
                    continue;
                }
                GameObject go = obj as GameObject;
                if (go != null) {
                    if (go.activeInHierarchy) {
                        Deactivate(go);
                    }
                    if (!ReferenceEquals(go.transform.parent, null)) {
                        go.transform.parent.children.Remove(go.transform);
                    }
                    RemoveRoot(go);
                    MarkDestroyed(go);
                } else if (obj is Component c) {
                    // Destroying a single component leaves its coroutines running here, while
                    // Unity stops the coroutines of a destroyed MonoBehaviour.
                    if (c is Behaviour b && b.enableCalled) {
                        b.enableCalled = false;
                        Send(b, "OnDisable");
                    }
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        private static void MarkDestroyed(GameObject go) {
            go.destroyed = true;
            foreach (Component c in go.components) {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children) {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Deep copy: new objects and components; fields that point inside the original point at the
        /// copies, and event fields get new, empty events.
        /// </summary>
        internal static Object Instantiate(Object original) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = sBuilding;
            sBuilding = true;
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component from && !(from is Transform)) {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            sBuilding = wasBuilding;
            if (!sBuilding) {
                Activate(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) {
                go.transform.SetParent(parent, false);
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.SetActive(source.activeSelf);
            foreach (Component c in source.components) {
                if (c is Transform) {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) {
                    ((Behaviour)clone).enabled = b.enabled;
                }
                map[c] = clone;
                go.Attach(clone);
            }
            foreach (Transform child in source.transform.children) {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                // Every declared field is copied, private and non-serialized ones too, whereas
                // Unity's Instantiate copies only serialized fields; event fields are replaced by
                // new events with no listeners.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(from);
                    if (value is Events.UnityEventBase) {
                        value = Activator.CreateInstance(f.FieldType);
                    } else if (value is Object o && map.TryGetValue(o, out Object mapped)) {
                        value = mapped;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }

    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
