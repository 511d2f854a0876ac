using UnityEngine;

/// <summary>
/// The camera over the home port (SimMain's GetCamera): a GameCamera that the fleet set mode can
/// hold still (DragMovable false) while the player drags a ship. It takes the home port's touches
/// that hit no widget (UICamera.fallThrough, as SimMainUITab hands them back to it); a tap goes to
/// what stands there on the tap layer (SimTapEventOnly, as FleetSetControllerBase casts for ships).
/// </summary>
public partial class SimCamera : GameCamera
{
	bool m_drag_movable = true;

	public bool DragMovable
	{
		get { return m_drag_movable; }
		set { m_drag_movable = value; }
	}

	public override void OnDrag( Vector2 delta )
	{
		if ( !m_drag_movable )
		{
			return;
		}
		base.OnDrag( delta );
	}

	void OnClick()
	{
		RaycastHit hit;
		if ( Physics.Raycast( m_camera.ScreenPointToRay( UICamera.lastTouchPosition ), out hit, Mathf.Infinity, 1 << (int)GameDefine.ObjectLayerType.SimTapEventOnly ) )
		{
			SimTapObject tap_obj = hit.collider.GetComponent<SimTapObject>();
			if ( tap_obj != null )
			{
				tap_obj.OnTapEvent();
			}
		}
	}
}
