// Stand-in for UnityEngine.MonoBehaviour (Unity engine API): plain object tree, nothing is drawn.
// Host's frame loop calls Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy by reflection
// and runs the coroutines and Invoke calls.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object r = Host.Call(this, methodName, value);
			return r is IEnumerator e ? Host.StartCoroutine(this, e) : null;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Host.StopCoroutines(this, c => c.m_routine == routine);
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this, c => true);
		}

		public void Invoke(string methodName, float time)
		{
			Host.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvoke(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
