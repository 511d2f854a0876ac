using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ship in battle or in the port: its master rows, its deck grid and the asset paths of its
/// model. The battle ship (Ship) builds on it.
/// </summary>
public class ShipBase : MonoBehaviour
{
	public const string SHIP_MDL_PATH = "Assets/Resources/Prefabs/Ship/";
	public const string SHIP_TEX_PATH = "Assets/Resources/Textures/Ship/";

	public int m_ship_id;
	public ClShipData m_cl_ship_data;
	public ClShipLevelData m_cl_level_data;
	public SvShipData m_sv_ship_data;
	public SvShipAllData m_ship_all_data;

	ShipGrid m_grid;

	/// <summary>The cells of the deck that units stand on and move over.</summary>
	public ShipGrid Grid
	{
		get
		{
			if (m_grid == null) m_grid = new ShipGrid(transform);
			return m_grid;
		}
	}

	public static string GetName(int ship_id)
	{
		ClShipData data = DataTableManager.GetData<ClShipData>(ship_id);
		return (data != null) ? DataTableManager.GetText(data.ship_type_name_uid) : string.Empty;
	}

	/// <summary>The model of a ship at a level (ClShipLevelData.base_mdl); the ship id when no row names one.</summary>
	public static string GetMdlName(int ship_id, int level)
	{
		ClShipLevelData level_data = DataTableManager.GetLevelData<ClShipLevelData>(ship_id, level);
		if (level_data != null && !string.IsNullOrEmpty(level_data.base_mdl)) return level_data.base_mdl;
		return "ship_" + ship_id.ToString("000");
	}

	public static string GetShipTexturePath(int ship_id, int level)
	{
		return SHIP_TEX_PATH + GetMdlName(ship_id, level) + ".png";
	}

	/// <summary>The assets a ship needs in battle: its model, and the models of its objects.</summary>
	public static List<string> GetAssetPathAll(SvShipAllData ship_all_data, PLAYER_TYPE pl_type)
	{
		List<string> path_all = GetAssetPathAll(ship_all_data.ship_id, pl_type);
		if (ship_all_data.objdata != null)
		{
			foreach (SvShipObjectOne obj in ship_all_data.objdata)
			{
				ClShipObjectData obj_data = DataTableManager.GetData<ClShipObjectData>(obj.obj_id);
				if (obj_data != null && !string.IsNullOrEmpty(obj_data.obj_name))
				{
					string path = SHIP_MDL_PATH + obj_data.obj_name + ".prefab";
					if (!path_all.Contains(path)) path_all.Add(path);
				}
			}
		}
		return path_all;
	}

	public static List<string> GetAssetPathAll(int ship_id, PLAYER_TYPE pl_type)
	{
		List<string> path_all = new List<string>();
		path_all.Add(SHIP_MDL_PATH + GetMdlName(ship_id, 1) + ".prefab");
		return path_all;
	}
}
