using UnityEngine;

/// <summary>
/// A ship of the player placed in the home port: its user ship, its master row and level, and the
/// objects on board (SvShipAllData.objdata), which the ship info screens change as they are
/// upgraded.
/// </summary>
public partial class SimShip : SimTapObject
{
	const string MODEL_PATH = "Assets/Download/Prefabs/Models/Ship/";

	public long m_user_ship_id = 0;
	public int m_ship_id = 0;
	public int m_ship_level = 0;
	public ClShipData m_ship_data = null;
	public SvShipAllData m_sv_ship = null;

	/// <summary>
	/// The model of that ship at that level (its level row's base_mdl).
	/// </summary>
	public static string GetModelPath( int ship_id, int level )
	{
		ClShipLevelData data = DataTableManager.GetLevelData<ClShipLevelData>( ship_id, level );
		if ( data == null )
		{
			return null;
		}
		return MODEL_PATH + data.base_mdl + ".prefab";
	}

	public void Load( int index, SvShipAllData ship )
	{
		Load( TAP_OBJ_TYPE.SHIP, index );
		m_index = index;
		m_sv_ship = ship;
		m_user_ship_id = ship.key;
		m_ship_id = ship.ship_id;
		m_ship_level = ship.level;
		m_ship_data = DataTableManager.GetData<ClShipData>( ship.ship_id );
	}

	/// <summary>
	/// Takes in an object on board that has changed (upgraded): it replaces the one at its slot.
	/// </summary>
	public void UpdateShipObject( SvShipObjectOne obj )
	{
		if ( m_sv_ship == null || obj == null )
		{
			return;
		}
		if ( m_sv_ship.objdata == null )
		{
			m_sv_ship.objdata = new SvShipObjectOne[0];
		}
		for ( int i = 0; i < m_sv_ship.objdata.Length; i++ )
		{
			if ( m_sv_ship.objdata[i].index == obj.index )
			{
				m_sv_ship.objdata[i] = obj;
				return;
			}
		}
		System.Array.Resize( ref m_sv_ship.objdata, m_sv_ship.objdata.Length + 1 );
		m_sv_ship.objdata[m_sv_ship.objdata.Length - 1] = obj;
	}
}
