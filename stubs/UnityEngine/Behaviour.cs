// Stand-in for UnityEngine.Behaviour (Unity engine API): plain object tree, nothing is drawn.
// Turning enabled on or off calls OnEnable/OnDisable when the GameObject is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set {
				if (m_enabled == value) {
					return;
				}
				bool was = isActiveAndEnabled;
				m_enabled = value;
				Host.EnabledChanged(this, was);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy && !m_destroyed; }
		}
	}
}
