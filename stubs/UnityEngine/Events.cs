// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners (AddListener) and persistent ones
// (what the Inspector sets; the host adds them with AddPersistentListener). SetPersistentListenerState
// switches a persistent listener; an Off listener is skipped by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        internal class PersistentCall { public Delegate call; public object[] args; public UnityEventCallState state; }
        internal List<PersistentCall> persistent = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> runtime = new List<Delegate>();

        /// <summary>Host: adds a listener as the Inspector would, with fixed arguments if the method takes any.</summary>
        public void AddPersistentListener(Delegate call, params object[] args)
        {
            persistent.Add(new PersistentCall { call = call, args = args, state = UnityEventCallState.RuntimeOnly });
        }
        public int GetPersistentEventCount() { return persistent.Count; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { persistent[index].state = state; }
        public UnityEventCallState GetPersistentListenerState(int index) { return persistent[index].state; }
        public void RemoveAllListeners() { runtime.Clear(); }

        protected void InvokeAll(object[] eventArgs)
        {
            foreach (PersistentCall p in persistent.ToArray())
            {
                if (p.state == UnityEventCallState.Off) continue;
                if (p.call.Target is Object o && o == null) continue;
                p.call.DynamicInvoke(p.args.Length > 0 ? p.args : eventArgs);
            }
            foreach (Delegate d in runtime.ToArray()) d.DynamicInvoke(eventArgs);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
