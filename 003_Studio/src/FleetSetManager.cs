using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's ships placed on the home port's sea: which one is selected, what the player is
/// doing with them (FormationSetMode), where they may be put (not on another ship), the position a
/// moved ship keeps, dock ships put out on the sea, and ship upgrades.
/// </summary>
public class FleetSetManager : MonoBehaviour
{
	/// <summary>Two ships closer than this (between their centres) overlap.</summary>
	public const float SHIP_OVERLAP_DISTANCE = 8.0f;
	/// <summary>The layer of the sea's collider (as FleetSetControllerBase casts against it).</summary>
	public const int OCEAN_LAYER_MASK = 4096;

	static FleetSetManager s_instance;

	public List<SimShip> m_ship_list = new List<SimShip>();
	public SimShip m_selected_sim_ship;
	FormationSetMode m_set_mode = FormationSetMode.NONE;
	ConnectBase m_connector = new ConnectBase();

	/// <summary>The ships of the home port's fleet.</summary>
	public static List<SimShip> SimShipList
	{
		get { return (s_instance != null) ? s_instance.m_ship_list : new List<SimShip>(); }
	}

	public FormationSetMode SetMode
	{
		get { return m_set_mode; }
	}

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this) s_instance = null;
	}

	public void ChangeFormationSetMode(FormationSetMode mode)
	{
		m_set_mode = mode;
		if (mode == FormationSetMode.NONE) m_selected_sim_ship = null;
	}

	public SimShip GetSimShip(long user_ship_id)
	{
		return m_ship_list.Find(s => s != null && s.m_user_ship_id == user_ship_id);
	}

	/// <summary>A ship may stay where it is when no other ship of the fleet is too close.</summary>
	public bool IsNotOverlapOtherShip(SimShip ship)
	{
		foreach (SimShip other in m_ship_list)
		{
			if (other == null || other == ship) continue;
			Vector3 d = other.transform.position - ship.transform.position;
			d.y = 0.0f;
			if (d.magnitude < SHIP_OVERLAP_DISTANCE) return false;
		}
		return true;
	}

	/// <summary>
	/// A ship of the dock (its user ship key) is put on the sea: it is selected (the fleet bar
	/// builds it) and stands where it was put, since nothing here drives a move (no
	/// FleetSetControllerBase), so the mode stays NONE and the build button still opens.
	/// </summary>
	public void BuildTempUserShip(long user_ship_id)
	{
		BuildTemp(user_ship_id, FreePlace());
	}

	/// <summary>A dock ship dragged out of the menu lands on the sea under the finger.</summary>
	public void BuildTempUserShipDragOut(long user_ship_id, Vector2 screen_pos)
	{
		Vector3 place = FreePlace();
		RaycastHit hit;
		if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(screen_pos), out hit, Mathf.Infinity, OCEAN_LAYER_MASK))
		{
			place = hit.point;
		}
		BuildTemp(user_ship_id, place);
	}

	void BuildTemp(long user_ship_id, Vector3 place)
	{
		SvShipAllData data;
		if (!UserDataManager.Ships.TryGetValue(user_ship_id, out data)) return;
		SimShip ship = GetSimShip(user_ship_id);
		if (ship == null)
		{
			ship = new GameObject("SimShip_" + user_ship_id).AddComponent<SimShip>();
			ship.Load(m_ship_list.Count, data);
			m_ship_list.Add(ship);
		}
		ship.transform.position = place;
		m_selected_sim_ship = ship;
	}

	/// <summary>A place on the sea clear of the fleet: the next free spot along the fleet line.</summary>
	Vector3 FreePlace()
	{
		Vector3 place = Vector3.zero;
		while (m_ship_list.Exists(s => s != null && (s.transform.position - place).magnitude < SHIP_OVERLAP_DISTANCE))
		{
			place.x += SHIP_OVERLAP_DISTANCE;
		}
		return place;
	}

	/// <summary>
	/// Raises a ship on the sea one level (the server pays and answers its new row); the request
	/// places it where it stands, a ship new to the sea in the first placement no ship holds.
	/// </summary>
	public void StartUpgradeUserShip(SimShip ship, System.Action on_end = null)
	{
		int placement = ship.m_sv_ship.placement_id;
		if (placement <= 0)
		{
			placement = 1;
			while (PlacementTaken(placement)) placement++;
		}
		RequestUpgrade(ship.m_sv_ship, (int)ship.transform.position.x, (int)ship.transform.position.z, placement, () =>
		{
			ship.Load(m_ship_list.IndexOf(ship), UserDataManager.Ships[ship.m_user_ship_id]);
			if (on_end != null) on_end();
		});
	}

	static bool PlacementTaken(int placement)
	{
		foreach (SvShipAllData data in UserDataManager.Ships.Values)
		{
			if (data.placement_id == placement) return true;
		}
		return false;
	}

	/// <summary>Raises a ship waiting in the dock one level.</summary>
	public void StartUpgradeUserShipInDock(long user_ship_id)
	{
		SvShipAllData data;
		if (UserDataManager.Ships.TryGetValue(user_ship_id, out data)) RequestUpgrade(data, (int)data.pos_x, (int)data.pos_y, data.placement_id, null);
	}

	void RequestUpgrade(SvShipAllData data, int pos_x, int pos_y, int placement, System.Action on_done)
	{
		if (data == null) return;
		m_connector.Request(GameUpgradeUserShipRequest.Create(data.key, pos_x, pos_y, placement, data.level + 1), (bool success, ServerWebResponse response) =>
		{
			if (!success) return;
			UserDataManager.SetUserShips(((GameUpgradeUserShipResponse)response).ships, false);
			if (on_done != null) on_done();
		});
	}

	/// <summary>The selected ship keeps the place it was moved to (in its user ship row).</summary>
	public void ConfirmShipPos()
	{
		SimShip ship = m_selected_sim_ship;
		if (ship == null || ship.m_sv_ship == null) return;
		ship.m_sv_ship.pos_x = ship.transform.position.x;
		ship.m_sv_ship.pos_y = ship.transform.position.z;
	}
}
