/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroRarityData
{
	public int id;
	public int levelcap;
	public int init_slot_num;
	public int max_slot_num;
	public float hp_coefficient;
	public float atk_coefficient;
	public float cannon_skill_coefficient;
	public float cannon_interval_coefficient;
}
