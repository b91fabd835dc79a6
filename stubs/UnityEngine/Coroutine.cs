// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame: a
// coroutine of a MonoBehaviour and what it may yield. The frame loop resumes each coroutine when
// what it yielded is over: null the next frame, WaitForSeconds after that much scaled time,
// WaitForEndOfFrame at the end of the frame, a nested IEnumerator or Coroutine when it ends, and
// anything with an isDone (AsyncOperation, WWW) once it is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        // Running coroutines in the order they started.
        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_Method;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        private object m_Wait;
        private int m_WaitFrame;
        private bool m_WaitAtEnd;
        private double m_WaitUntil;
        private bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Method = method;
            m_Stack.Push(routine);
            s_Running.Add(this);
        }

        internal void Stop()
        {
            m_Done = true;
            s_Running.Remove(this);
        }

        // Runs the routine on until it yields something to wait for, or ends.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    Finish();
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) Finish();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                Coroutine child = y as Coroutine;
                if (child != null && child.m_Done) continue;
                if (child != null) child.m_Waiters.Add(this);
                m_Wait = y;
                m_WaitFrame = Time.s_Frame;
                m_WaitAtEnd = Time.s_AtEndOfFrame;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        private void Finish()
        {
            Stop();
            foreach (Coroutine w in m_Waiters)
            {
                if (!w.m_Done) w.Step();
            }
        }

        private bool Ready(bool endOfFrame)
        {
            object w = m_Wait;
            if (w is Coroutine) return false;
            if (w is WaitForEndOfFrame) return endOfFrame && (!m_WaitAtEnd || Time.s_Frame > m_WaitFrame);
            if (endOfFrame || Time.s_Frame <= m_WaitFrame) return false;
            if (w is WaitForSeconds) return Time.s_Time >= m_WaitUntil;
            PropertyInfo isDone = w == null ? null : w.GetType().GetProperty("isDone", typeof(bool));
            return isDone == null || (bool)isDone.GetValue(w, null);
        }

        // Resumes the coroutines whose wait is over: after Update, or at the end of the frame.
        internal static void RunPhase(bool endOfFrame)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (!co.m_Done && co.Ready(endOfFrame)) co.Step();
            }
        }
    }
}
