// Stand-in for the engine's coroutine scheduler: Coroutine, YieldInstruction and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        // Whether a coroutine that yielded this at time `since` may resume.
        internal virtual bool IsDone(double since) => true;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        private readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }

        // The small margin absorbs float drift from summing frame times.
        internal override bool IsDone(double since) => Time.Now - since >= _seconds - 1e-5;
    }

    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> _running = new();
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new();
        private object _waitingFor;
        private double _waitStart;
        private int _yieldFrame;
        internal bool Finished;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal override bool IsDone(double since) => Finished;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        // Runs the body until its next wait; a yielded IEnumerator runs nested at once.
        private void Advance()
        {
            while (!Finished)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finished = true;
                    Debug.LogError(e.ToString());
                    return;
                }
                if (Finished)
                    return;
                if (!moved)
                {
                    _stack.Pop();
                    Finished = _stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitingFor = top.Current;
                _waitStart = Time.Now;
                _yieldFrame = World.Frame;
                return;
            }
        }

        // A coroutine never resumes in the frame it yielded in.
        internal static void Tick()
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (coroutine.Finished || coroutine._yieldFrame == World.Frame)
                    continue;
                // This tick ends a coroutine when its owner is destroyed; Unity also stops one
                // when the owner's GameObject is deactivated.
                if (coroutine._owner.IsDestroyed)
                {
                    coroutine.Finished = true;
                    continue;
                }
                if (coroutine._waitingFor is YieldInstruction wait && !wait.IsDone(coroutine._waitStart))
                    continue;
                coroutine.Advance();
            }
            _running.RemoveAll(coroutine => coroutine.Finished);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _running)
                if (coroutine._owner == (object)owner)
                    coroutine.Finished = true;
        }

        internal static void Reset() => _running.Clear();
    }
}
