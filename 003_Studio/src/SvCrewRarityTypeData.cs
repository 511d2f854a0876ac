/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewRarityTypeData
{
	public int rarity_type;
	public SvCrewRarityData[] rarity;
}
