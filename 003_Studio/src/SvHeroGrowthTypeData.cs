/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroGrowthTypeData
{
	public int growth_type;
	public SvHeroLevelData[] level;
}
