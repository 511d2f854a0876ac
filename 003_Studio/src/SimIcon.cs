using UnityEngine;

/// <summary>
/// The icon shown over a home port object (a building with something to collect or to open): it
/// follows the object at its icon height, and a tap on it goes to the object's OnIconTapEvent.
/// </summary>
public class SimIcon : MonoBehaviour
{
	public GameObject	m_target;
	public float		m_height;
	public int			m_icon_type;		// SIM_ICON_TYPE or SIM_RESOURCE_ICON_TYPE
	public bool			m_is_resource;

	public void Set( GameObject target, float height, int icon_type, bool is_resource )
	{
		m_target		= target;
		m_height		= height;
		m_icon_type		= icon_type;
		m_is_resource	= is_resource;
		UpdatePosition();
	}

	void LateUpdate()
	{
		UpdatePosition();
	}

	void UpdatePosition()
	{
		if ( m_target != null )
		{
			transform.position = m_target.transform.position + Vector3.up * m_height;
		}
	}

	void OnClick()
	{
		if ( m_target == null )
		{
			return;
		}
		SimTapObject tap = m_target.GetComponent<SimTapObject>();
		if ( tap != null )
		{
			tap.OnIconTapEvent();
		}
	}
}
