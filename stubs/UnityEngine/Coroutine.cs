// Engine stand-in: Unity's coroutines and yield instructions. A coroutine runs to its first yield when
// started; the PlayerLoop resumes it when what it waits for is met (next frame for null, the time for
// WaitForSeconds, the end of the frame, the nested coroutine or the AsyncOperation being done).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Waiting;
        double m_ResumeTime;
        int m_Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        // Whether the coroutine may go on in this phase of the frame.
        internal bool Ready(PlayerLoop.Phase phase)
        {
            if (m_Done) return false;
            if (m_Waiting is WaitForEndOfFrame) return phase == PlayerLoop.Phase.EndOfFrame;
            if (phase != PlayerLoop.Phase.Update) return false;
            if (m_Waiting is WaitForSeconds) return Time.now >= m_ResumeTime;
            if (m_Waiting is Coroutine) return ((Coroutine)m_Waiting).m_Done;
            if (m_Waiting is AsyncOperation) return ((AsyncOperation)m_Waiting).isDone;
            return Time.frameCount > m_Frame;
        }

        internal void Advance()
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
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                m_Waiting = y;
                m_Frame = Time.frameCount;
                if (y is WaitForSeconds) m_ResumeTime = Time.now + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }
    }
}

namespace UnityEngine
{
    // An operation that completes over frames; a coroutine can wait for it.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
