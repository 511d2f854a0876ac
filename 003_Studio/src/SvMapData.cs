/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public partial class SvMapData
{
	public float hero_hp_ratio;
	public float hero_atk_ratio;
	public float hero_cannon_skill_ratio;
	public float hero_cannon_interval_ratio;
	public int is_hard_mode;
	public int area_id;
	public int is_enable;
	public float power_ratio;
	public float reward_ratio;
}
