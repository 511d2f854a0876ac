using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The fleets of the test formations that the title's battle launcher starts: read once from the
/// formation file, then turned into the ships a battle side is built from.
/// </summary>
public static class FormationData
{
	const string PATH = "Assets/Resources/DataTable/Formation.txt";

	/// <summary>One formation of the file, named by the code name of its master row.</summary>
	public class Fleet
	{
		public double init_dir;
		public int[] ship_num_hist;
		public int[] reinforce_end_hist;
		public SvShipAllData[] ships;
	}

	static Dictionary<string, Fleet> s_fleets;

	public static bool IsInitialized
	{
		get { return s_fleets != null; }
	}

	public static IEnumerator Initialize()
	{
		TextAsset text = ResourceLoader.Load(PATH) as TextAsset;
		yield return null;
		s_fleets = (text == null || string.IsNullOrEmpty(text.text))
			? new Dictionary<string, Fleet>()
			: JsonMapper.ToObject<Dictionary<string, Fleet>>(text.text);
	}

	/// <summary>The ships of the formation, with its first position, heading and reinforcement history.</summary>
	public static SvShipAllData[] ConvertShipAllData(ref Vector3 init_pos, ref float init_dir, ref int[] ship_num_hist, ref int[] reinforce_end_hist, BtlShipFormationData database)
	{
		init_pos = new Vector3(database.init_x, 0.0f, database.init_y);
		Fleet fleet;
		if (s_fleets == null || database.code_name == null || !s_fleets.TryGetValue(database.code_name, out fleet))
		{
			ship_num_hist = new int[0];
			reinforce_end_hist = new int[0];
			return new SvShipAllData[0];
		}
		init_dir = (float)fleet.init_dir;
		ship_num_hist = fleet.ship_num_hist ?? new int[0];
		reinforce_end_hist = fleet.reinforce_end_hist ?? new int[0];
		return fleet.ships ?? new SvShipAllData[0];
	}
}
