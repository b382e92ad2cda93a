// Stand-in for the engine's MonoBehaviour and coroutines (StartCoroutine, yield instructions, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, isInvoke;
        internal int lastFrame = -1;
        internal float resumeAt = float.MinValue;
        internal Coroutine waitFor;

        internal bool Ready => !done && lastFrame != Time.frameCount && Time.time >= resumeAt && (waitFor == null || waitFor.done);

        internal void Step()
        {
            lastFrame = Time.frameCount;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.Error(e, owner);
                    done = true;
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                // Only WaitForSeconds and Coroutine values make this stub wait.
                // WaitForFixedUpdate, AsyncOperation and any other yielded value resume on the
                // next frame, whereas Unity waits for the next fixed step or for the operation to
                // finish.
                if (y is WaitForSeconds w)
                    resumeAt = Time.time + w.seconds;
                else if (y is Coroutine c)
                    waitFor = c;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null, false);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Run((IEnumerator)m.Invoke(this, args), methodName, false);
        }

        Coroutine Run(IEnumerator routine, string methodName, bool isInvoke)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, methodName = methodName, root = routine, isInvoke = isInvoke };
            c.stack.Push(routine);
            routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => Stop(c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        public void StopCoroutine(string methodName) => Stop(c => c.methodName == methodName);
        public void StopAllCoroutines() => Stop(c => !c.isInvoke);

        internal void Stop(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines.Where(which).ToList())
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        public void Invoke(string methodName, float time) => Run(Invoking(methodName, time, -1), methodName, true);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Run(Invoking(methodName, time, repeatRate), methodName, true);

        IEnumerator Invoking(string methodName, float time, float repeatRate)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
            if (time > 0)
                yield return new WaitForSeconds(time);
            else
                yield return null;
            do
            {
                m.Invoke(this, null);
                if (repeatRate < 0)
                    yield break;
                yield return new WaitForSeconds(repeatRate);
            }
            while (true);
        }
    }
}
