using UnityEngine;

/// <summary>
/// The picture of a ship's object in the home port's object list: the object's icon at its level.
/// </summary>
public class SimShipObjectIcon : MonoBehaviour
{
	ShipObjIcon m_icon;

	public void SetTexture( int obj_id, int obj_level )
	{
		if ( m_icon == null )
		{
			m_icon = ShipObjIcon.Create();
			m_icon.transform.parent = transform;
			m_icon.transform.localPosition = Vector3.zero;
		}
		m_icon.SetShipObj( obj_id, obj_level, 0 );
	}
}
