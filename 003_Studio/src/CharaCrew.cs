/// <summary>
/// A crew member (the hero's helpers): its model path from the crew master row.
/// </summary>
public class CharaCrew
{
	public static string GetMdlPath(ClCrewData cl_crew_data, int pl_idx)
	{
		return BtlDef.CHARA_MDL_PATH + cl_crew_data.at_mdl_id + ".prefab";
	}
}
