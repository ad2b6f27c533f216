// Stand-in for Unity's coroutine yield types UnityEngine.YieldInstruction, Coroutine, WaitForSeconds,
// AsyncOperation and ResourceRequest, written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// keepWaiting is not Unity API: a coroutine that yields this instruction resumes on the first
    /// frame it reads false. Other stand-ins (e.g. a tween's WaitForCompletion) override it.
    /// </summary>
    public class YieldInstruction
    {
        public virtual bool keepWaiting
        {
            get { return false; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_Frame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            m_Owner = _owner;
            m_Stack.Push(_routine);
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }
    }

    /// <summary>
    /// Waits in game time (Time.time), counted from the yield; one instance may be yielded again.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public override bool keepWaiting
        {
            get { return !m_IsDone; }
        }
    }

    /// <summary>
    /// Loaded at once; a coroutine yielding it resumes on the next frame.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }
}
