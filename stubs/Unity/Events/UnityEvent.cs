// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        // Instantiate gives each clone its own event (listeners copied).
        internal abstract UnityEventBase Clone();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        // Listeners run in the order added; an exception in one is logged and the rest still run.
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                try { call(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal override UnityEventBase Clone()
        {
            var e = (UnityEvent)MemberwiseClone();
            e.calls = new List<UnityAction>(calls);
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray())
            {
                try { call(arg0); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal override UnityEventBase Clone()
        {
            var e = (UnityEvent<T0>)MemberwiseClone();
            e.calls = new List<UnityAction<T0>>(calls);
            return e;
        }
    }
}
