/*
 * Base for fleet placement controllers: Init links the sim main and the fleet manager, and
 * subclasses drive input through Exec. Drag input moves the manager's selected ship by the
 * ocean-plane distance between the previous and current touch points, then tints the ship by
 * whether it may be placed there. Rays cast from the main camera find the ocean point, a tapped
 * ship on one layer, or the selected ship on any layer.
 */
using UnityEngine;


public class FleetSetControllerBase : MonoBehaviour {
	protected SimMain m_sim_main			= null;
	protected FleetSetManager m_fleet_mng	= null;
	
	protected bool			m_moving		= false;
	
	protected SimShip SelectedShip {get {return (m_fleet_mng != null) ? m_fleet_mng.m_selected_sim_ship : null;}}
	
	public virtual void Init(FleetSetManager mng) {
		// Each reference is set only while it is still null, so later Init calls keep the first
		// manager.
		if (m_sim_main == null) m_sim_main = SimMain.GetSimMain();
		if (m_fleet_mng == null) m_fleet_mng = mng;
	}
	
	public virtual void Exec() {}
	
	protected void SetCameraDragMovable(bool movable) {
		m_sim_main.GetCamera.DragMovable = movable;
	}
	
	protected void OnDragMoveShip(Vector2 drag_pos, Vector2 delta) {
		m_moving = true;
		
		MoveShipPlace(drag_pos, delta);

		// 選択中の船の色を置けるかどうかで判定する
		if(SelectedShip != null)
		{
			// 置ける時の判定が入ります
			bool can_place = (m_fleet_mng.IsNotOverlapOtherShip(SelectedShip) 
							&& SelectedShip.IsInsideFleetArea()
							&& !SimIslandColChecker.Instance.IsOnIsland(SelectedShip)
							);
			// The material flag is the inverse of can_place, so a ship that overlaps another ship,
			// lies outside the fleet area or sits on an island is shown as unplaceable.
			SelectedShip.ChangeMateral(!can_place);
		}
		return;
	}
	
	protected void MoveShipPlace(Vector2 pos, Vector2 delta) {
		Vector3 world_pos1 = Vector3.zero;
		Vector3 world_pos2 = Vector3.zero;

		// The previous touch point is pos minus delta: pos (100,50) with delta (10,0) gives
		// (90,50). The ship moves by the world distance between the two ocean hits, and does not
		// move at all if either ray misses the ocean.
		if(TryGetScreenToOceanPoint(pos, out world_pos1) 
			&& TryGetScreenToOceanPoint(pos - delta, out world_pos2))
		{
			Vector3 move_val = world_pos1 - world_pos2;
			if(SelectedShip != null)
				SelectedShip.transform.position += move_val;
		}
		return;
	}

	private bool TryGetScreenToOceanPoint(Vector2 pos, out Vector3 ocean_point)
	{
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		int layer_mask = FleetSetManager.OCEAN_LAYER_MASK;
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer_mask))
		{
			ocean_point = hit.point;
			return true;
		}

		ocean_point = Vector3.zero;
		return false;
	}
	
	protected bool TryGetHitSimShip(Vector2 pos, out SimShip ship)
	{
		Ray ray = Camera.main.ScreenPointToRay(pos);
		ship = null;

		RaycastHit hit;
		int layer_mask = 131072;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer_mask)) {
			SimTapObject tap_obj = hit.collider.gameObject.GetComponent<SimTapObject>();
			// Only tap objects of ship type count, and the cast to SimShip relies on that type.
			if(tap_obj != null && tap_obj.m_obj_type == TAP_OBJ_TYPE.SHIP) {
				ship = (SimShip)tap_obj;
			}
		}

		return ship != null;
	}

	// レイヤー関係なしに船と判定してくれるやつ.
	protected bool GetHitSelectedShip(Vector2 pos, SimShip selected_ship)
	{
		// Casts against every layer and returns true for any hit on the given ship; a null
		// selected_ship never matches, because hits without a SimShip are skipped.
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		foreach (RaycastHit hit in hits)
		{
			SimShip hit_ship = hit.collider.gameObject.GetComponent<SimShip>();
			
			// SimShipはNullチェック
			if (hit_ship != null && (hit_ship == selected_ship))
			{
				return true;
			}
		}
		
		return false;
	}
}
