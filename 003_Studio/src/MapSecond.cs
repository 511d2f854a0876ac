/*
 * Second-area home port that reuses MapNormal's loading and area setup unchanged and only supplies
 * its own normal and hard map series ids.
 */
using UnityEngine;

//==========================================================================================
/// <summary>
/// セカンドエリア母港
/// </summary>
public class MapSecond : MapNormal
{	// NormalMapのImplement化
	protected override int m_map_series		{ get { return 7; } }
	protected override int m_hard_map_series{ get { return 8; } }

	public override void InitLoad()
	{
		base.InitLoad();
	}
	public override void SetAreaData()
	{
		base.SetAreaData();
	}

}
