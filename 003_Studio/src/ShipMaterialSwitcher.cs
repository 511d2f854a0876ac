using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The colours of a ship's model for its side (the player's or the enemy's): the material of the
/// model (base_mdl) for that side is put on the masts and the flag.
/// </summary>
public class ShipMaterialSwitcher : MonoBehaviour
{
	const string MATERIAL_PATH = "Assets/Download/Materials/Ship/";

	protected Material m_material;

	static string GetPath( string base_mdl, PLAYER_TYPE type )
	{
		return MATERIAL_PATH + base_mdl + ( type == PLAYER_TYPE.PLAYER ? "_player" : "_enemy" ) + ".mat";
	}

	/// <summary>
	/// The materials a ship at its level needs, to be loaded with its model.
	/// </summary>
	public static List<string> GetMaterialPath( SvShipAllData ship, PLAYER_TYPE type )
	{
		List<string> paths = new List<string>();
		ClShipLevelData data = DataTableManager.GetLevelData<ClShipLevelData>( ship.ship_id, Mathf.Clamp( ship.level, 1, SimDef.SHIP_LEVEL_MAX ) );
		if ( data != null )
		{
			paths.Add( GetPath( data.base_mdl, type ) );
		}
		return paths;
	}

	public void Load( string base_mdl, PLAYER_TYPE type )
	{
		m_material = ResourceLoader.Load( GetPath( base_mdl, type ) ) as Material;
	}

	/// <summary>
	/// Puts the side's material on the masts and the flag; with keep the model keeps its own.
	/// </summary>
	public virtual void ChangeMaterial( bool keep, Transform[] all, Transform[] masts, Transform flag )
	{
		if ( keep || m_material == null )
		{
			return;
		}
		foreach ( Transform mast in masts )
		{
			Apply( mast );
		}
		Apply( flag );
	}

	protected void Apply( Transform node )
	{
		if ( node == null )
		{
			return;
		}
		Renderer renderer = node.GetComponent<Renderer>();
		if ( renderer != null )
		{
			renderer.sharedMaterial = m_material;
		}
	}
}
