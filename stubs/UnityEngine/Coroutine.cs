// Stand-in for UnityEngine.Coroutine (Unity engine API): a running coroutine, stepped by Host's frame loop.
// Yielding a nested IEnumerator runs it to its end before the outer one goes on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal int m_lastFrame = -1;
		// what it waits for
		internal float m_waitUntil;
		internal Coroutine m_waitCoroutine;
		internal AsyncOperation m_waitOperation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
			m_stack.Push(routine);
		}

		internal bool Ready
		{
			get {
				if (m_waitCoroutine != null && !m_waitCoroutine.m_done) {
					return false;
				}
				if (m_waitOperation != null && !m_waitOperation.isDone) {
					return false;
				}
				return Time.time >= m_waitUntil;
			}
		}

		/// <summary>Runs the coroutine up to its next yield and records what it waits for.</summary>
		internal void Step()
		{
			m_lastFrame = Time.frameCount;
			m_waitCoroutine = null;
			m_waitOperation = null;
			m_waitUntil = 0f;
			while (!m_done) {
				IEnumerator top = m_stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (System.Exception e) {
					Debug.LogException(e);
					m_done = true;
					return;
				}
				if (!more) {
					m_stack.Pop();
					m_done = m_stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					m_stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds ws) {
					m_waitUntil = Time.time + ws.m_Seconds;
				} else if (y is Coroutine c) {
					m_waitCoroutine = c;
				} else if (y is AsyncOperation op) {
					m_waitOperation = op;
				}
				return;
			}
		}
	}
}
