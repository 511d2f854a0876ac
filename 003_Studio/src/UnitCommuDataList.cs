using System.Collections.Generic;

/// <summary>
/// The lines of one serif set for one kind of unit conversation (UNIT_COMMU_TYPE).
/// </summary>
public class UnitCommuDataList
{
	public int serif_set_id;
	public int commu_type;
	public List<SvUnitCommuData> datas;
}
