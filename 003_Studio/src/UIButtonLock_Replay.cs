using UnityEngine;

/// <summary>
/// The lock over a replay button: a battle that cannot be replayed shows the lock and its button
/// cannot be pressed.
/// </summary>
public class UIButtonLock_Replay : MonoBehaviour
{
	[SerializeField] private UIButton m_button;
	[SerializeField] private GameObject m_lock;

	public void LockViewing(bool is_locked)
	{
		if (m_button != null) m_button.isEnabled = !is_locked;
		if (m_lock != null) m_lock.SetActive(is_locked);
	}
}
