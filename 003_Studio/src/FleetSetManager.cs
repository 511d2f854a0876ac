using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's ships placed on the home port's sea: which one is selected, what the player is
/// doing with them (FormationSetMode), where they may be put (not on another ship), and the
/// position a moved ship keeps.
/// </summary>
public class FleetSetManager : MonoBehaviour
{
	/// <summary>Two ships closer than this (between their centres) overlap.</summary>
	public const float SHIP_OVERLAP_DISTANCE = 8.0f;

	static FleetSetManager s_instance;

	public List<SimShip> m_ship_list = new List<SimShip>();
	public SimShip m_selected_sim_ship;
	FormationSetMode m_set_mode = FormationSetMode.NONE;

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

	/// <summary>The selected ship keeps the place it was moved to (in its user ship row).</summary>
	public void ConfirmShipPos()
	{
		SimShip ship = m_selected_sim_ship;
		if (ship == null || ship.m_sv_ship == null) return;
		ship.m_sv_ship.pos_x = ship.transform.position.x;
		ship.m_sv_ship.pos_y = ship.transform.position.z;
	}
}
