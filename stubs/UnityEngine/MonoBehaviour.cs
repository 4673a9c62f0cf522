// Stand-in for the Unity engine's MonoBehaviour (script base: messages found by name, coroutines, Invoke, CancelInvoke) and the
// yield instructions. Not Unity's source; written from the game's calls. The messages are sent by FrameLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enableSent, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || destroyed)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            FrameLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void Invoke(string methodName, float time) => FrameLoop.invokes.Add(new FrameLoop.Invocation
        {
            target = this, method = methodName, due = Time.time + time
        });

        public void CancelInvoke(string methodName) => FrameLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int lastFrame = -1;
        float wakeScaled = float.MinValue, wakeReal = float.MinValue;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => !done && lastFrame != Time.frameCount && Time.time >= wakeScaled
            && Time.unscaledTime >= wakeReal && (waitFor == null || waitFor.done);

        internal void Step()
        {
            lastFrame = Time.frameCount;
            waitFor = null;
            wakeScaled = wakeReal = float.MinValue;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: wakeScaled = Time.time + w.seconds; break;
                    case WaitForSecondsRealtime r: wakeReal = Time.unscaledTime + r.seconds; break;
                    case Coroutine c: waitFor = c; break;
                }
                return;
            }
        }
    }
}
