// Stand-in for Unity's UnityEvent and UnityAction (the engine is not on this machine): persistent
// (inspector-wired) calls by method name, then runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        // Like an inspector-wired call: the method by name, any visibility, with 0 or 1 argument.
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistent.Add((target, methodName, argument));

        public void Invoke()
        {
            foreach (var (target, method, argument) in persistent.ToArray())
            {
                if (!target) continue;
                var m = EngineHost.FindMethod(target.GetType(), method);
                if (m == null) Debug.Log("UnityEvent: no method " + method + " on " + target.name);
                else EngineHost.Call(target, m, argument != null, argument);
            }
            foreach (var call in listeners.ToArray()) call();
        }

        // Instantiate's copy: the persistent calls, targets remapped; runtime listeners are not copied.
        internal UnityEvent CloneWith(Func<Object, Object> remap)
        {
            var copy = new UnityEvent();
            foreach (var (target, method, argument) in persistent) copy.persistent.Add((remap(target), method, argument));
            return copy;
        }
    }
}
