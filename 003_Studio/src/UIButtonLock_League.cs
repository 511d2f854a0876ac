using UnityEngine;

/// <summary>
/// The lock over a league button: while the league's results are being aggregated, or while the
/// server has the function switched off, the button cannot be pressed and the lock shows why.
/// </summary>
public class UIButtonLock_League : MonoBehaviour
{
	[SerializeField] private UIButton m_button;
	[SerializeField] private GameObject m_aggregate_lock;
	[SerializeField] private GameObject m_server_lock;

	/// <summary>The callers pass "not aggregating": true leaves the button usable, false locks it for the aggregation.</summary>
	public void LockAggregate(bool is_usable)
	{
		SetLock(!is_usable, false);
	}

	/// <summary>Locks the button because the server has the function switched off.</summary>
	public void LockServer()
	{
		SetLock(false, true);
	}

	private void SetLock(bool aggregate, bool server)
	{
		if (m_button != null) m_button.isEnabled = !(aggregate || server);
		if (m_aggregate_lock != null) m_aggregate_lock.SetActive(aggregate);
		if (m_server_lock != null) m_server_lock.SetActive(server);
	}
}
