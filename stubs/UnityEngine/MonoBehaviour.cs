// Stand-in for Unity's MonoBehaviour and Coroutine (the engine is not on this machine): scripts get
// Awake/Start/Update from EngineHost's frame loop; coroutines and Invoke by method name, any
// visibility.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal int ready;     // the frame from which it may resume
        internal bool stopped;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, null, routine);
        public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, false, null);
        public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, true, value);

        Coroutine StartNamed(string methodName, bool hasArg, object arg)
        {
            var m = EngineHost.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineHost.StartCoroutine(this, methodName, (IEnumerator)EngineHost.Call(this, m, hasArg, arg));
        }

        // Stops those started by this name; one that stops itself ends at its next yield.
        public void StopCoroutine(string methodName) =>
            EngineHost.StopCoroutines(r => ReferenceEquals(r.owner, this) && r.name == methodName);

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
    }
}
