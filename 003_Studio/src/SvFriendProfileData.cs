/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvFriendProfileData
{
	public int status;
	public int user_id;
	public string name;
	public int level;
	public int share_quest_position_id;
	/// <summary>
	/// A long, like last_play_time, where most fields are int. A reader filling it by ref must take
	/// a ref long, since C# ref arguments must match the field type exactly.
	/// </summary>
	public long share_quest_limit_time;
	public int hero_event_effect;
	public int is_new;
	public int hero_rarity;
	public int hero_level;
	public int hero_job_level;
	public int hero_id;
	public int hero_hp;
	public int hero_atk;
	public int hero_cannon_interval;
	public int hero_cannon_skill;
	public int hero_awakening;
	public int share_quest_area_id;
	public long last_play_time;
}
