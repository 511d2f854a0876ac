/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewRarityData
{
	public int rarity_id;
	public float level_up_coefficient;
	public float fire_coefficient;
}
