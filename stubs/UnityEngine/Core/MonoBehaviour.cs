// Stand-in for Unity's UnityEngine.MonoBehaviour and its coroutines, written for this project:
// messages (Awake, Start, Update, ...) found by name, coroutines and Invoke run by Host.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Run(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no parameterless method throws a NullReferenceException here, unlike
            // Unity, which logs an error and starts nothing; Unity also accepts a method taking
            // one argument, which this stub never finds.
            return Run((IEnumerator)Find(GetType(), methodName, 0).Invoke(this, null), methodName);
        }

        Coroutine Run(IEnumerator routine, string method)
        {
            if (!gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, method);
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        // Only stops coroutines started by name, as in Unity.
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Host.coroutines) if (c.owner == this && c.method == methodName) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            // When the time comes, a name this class has no parameterless method for is skipped
            // silently by Message in this stub, unlike Unity, which logs an error.
            Host.invokes.Add((this, methodName, Host.time + time));
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (m_Enabled && !enabledCalled && gameObject.live && !destroyed)
            {
                enabledCalled = true;
                Message("OnEnable");
            }
        }

        internal void Deactivate()
        {
            StopAll();
            if (!enabledCalled) return;
            enabledCalled = false;
            Message("OnDisable");
        }

        internal override void EnabledChanged()
        {
            if (!awoken || !gameObject.live || m_Enabled == enabledCalled) return;
            enabledCalled = m_Enabled;
            Message(m_Enabled ? "OnEnable" : "OnDisable");
        }

        internal override void DestroyComponent()
        {
            Deactivate();
            Dispose();
            base.DestroyComponent();
        }

        internal void Dispose()
        {
            StopAll();
            if (awoken) Message("OnDestroy");
        }

        void StopAll()
        {
            foreach (var c in Host.coroutines) if (c.owner == this) c.done = true;
        }

        // Calls the method of that name and arity, if the class has one; its exception is logged.
        internal void Message(string method, params object[] args)
        {
            var m = Find(GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out var found)) return found;
            for (var t = type; found == null && t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
            return methods[(type, name, argCount)] = found;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal readonly int startFrame;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double resumeAt;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.method = method;
            startFrame = Host.frame;
            stack.Push(routine);
        }

        internal bool Ready => waitFor != null ? waitFor.done : Host.time + 1e-5 >= resumeAt;

        // Runs to the next yield; a yielded IEnumerator runs inside this one until it ends.
        internal void Step()
        {
            waitFor = null;
            resumeAt = 0;
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    Debug.LogException(e);
                    return;
                }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds w) resumeAt = Host.time + w.seconds;
                else waitFor = top.Current as Coroutine;
                return;
            }
        }
    }
}
