// Stand-in for UnityEngine.AsyncOperation (Unity engine API): a load that Host completes on a later frame; a coroutine may yield it.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;

		public bool isDone
		{
			get { return m_done; }
		}
	}
}
