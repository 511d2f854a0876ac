using UnityEngine;

/// <summary>
/// The camera over the home port (SimMain's GetCamera): a GameCamera that the fleet set mode can
/// hold still (DragMovable false) while the player drags a ship.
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
}
