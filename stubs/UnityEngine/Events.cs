// Stand-in for Unity's events (UnityEngine.Events): runtime listeners, invoked in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events {

    /// <summary>
    /// Invoke walks a copy of the listener list, so a listener added or removed while it runs takes
    /// effect from the next call.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase {
    }

    public class UnityEvent : UnityEventBase {
        private readonly List<UnityAction> mCalls = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            mCalls.Add(call);
        }

        public void RemoveListener(UnityAction call) {
            mCalls.Remove(call);
        }

        public void RemoveAllListeners() {
            mCalls.Clear();
        }

        public void Invoke() {
            foreach (UnityAction call in mCalls.ToArray()) {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase {
        private readonly List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) {
            mCalls.Add(call);
        }

        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> call in mCalls.ToArray()) {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems {

    /// <summary>The scripts import this namespace and call nothing in it.</summary>
    public class EventSystem : MonoBehaviour {
    }
}
