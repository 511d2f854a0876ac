using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts a ship's own material (its model's, in the colours of its side) on the renderers of its
/// model; a sunk ship takes the burnt variant.
/// </summary>
public class ShipMaterialSwitcher : MonoBehaviour
{
	public const string MATERIAL_PATH = "Assets/Download/Materials/Ship/";
	public const string BROKEN_SUFFIX = "_broken";

	protected string m_base_mdl;
	protected PLAYER_TYPE m_player_type;

	protected static string GetPath(string base_mdl, PLAYER_TYPE player_type, bool broken)
	{
		return MATERIAL_PATH + base_mdl + (player_type == PLAYER_TYPE.ENEMY ? "_enemy" : string.Empty)
			+ (broken ? BROKEN_SUFFIX : string.Empty) + ".mat";
	}

	public void Load(string base_mdl, PLAYER_TYPE player_type)
	{
		m_base_mdl = base_mdl;
		m_player_type = player_type;
	}

	/// <summary>The hull (every transform given) takes the ship's material; masts and flag as the kind of ship wants.</summary>
	public virtual void ChangeMaterial(bool broken, Transform[] all, Transform[] masts, Transform flag)
	{
		SetMaterial(all, GetPath(m_base_mdl, m_player_type, broken));
	}

	protected static void SetMaterial(Transform[] nodes, string path)
	{
		Material mat = ResourceLoader.Load(path) as Material;
		if (mat == null || nodes == null) return;
		foreach (Transform node in nodes)
		{
			Renderer r = node != null ? node.GetComponent<Renderer>() : null;
			if (r != null) r.sharedMaterial = mat;
		}
	}

	/// <summary>The materials a ship's model may need, to be downloaded with it.</summary>
	public static List<string> GetMaterialPath(SvShipAllData ship, PLAYER_TYPE player_type)
	{
		ClShipLevelData level_data = DataTableManager.GetLevelData<ClShipLevelData>(ship.ship_id, ship.level);
		List<string> paths = new List<string>();
		if (level_data == null) return paths;
		paths.Add(GetPath(level_data.base_mdl, player_type, false));
		paths.Add(GetPath(level_data.base_mdl, player_type, true));
		return paths;
	}
}
