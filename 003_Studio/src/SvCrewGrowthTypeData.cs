/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewGrowthTypeData
{
	public int growth_type;
	public SvCrewLevelData[] level;
}
