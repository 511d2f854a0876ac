/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroData
{
	public int id;
	public int personal_id;
	public int growth_type;
	public int max_hp;
	public int init_hp;
	public int init_atk;
	public int max_atk;
	public int init_rarity;
	public int init_cannon_skill;
	public int max_cannon_skill;
	public int init_cannon_interval;
	public int max_cannon_interval;
	public int wanted_poster;
	public int color;
	/// <summary>
	/// Array fields start null, since nothing in this class allocates them. Code reading skill_data
	/// or the job_change arrays has to allow for null.
	/// </summary>
	public SkillOneData[] skill_data;
	public SkillOneData tokusei_data;
	public int[] job_change_skills;
	/// <summary>
	/// The coefficient arrays are separate fields. Nothing here keeps their lengths equal to each
	/// other or to job_change_skills, so indexing them together needs a length check.
	/// </summary>
	public float[] job_change_hp_coef;
	public float[] job_change_atk_coef;
	public float[] job_change_c_skill_coef;
	public float[] job_change_c_interval_coef;
	public int is_mob;
	public int is_public;
	public int sp_event_id;
	public int sp_add;
	public float sp_exp_rate;
	public float ga_hp_rate;
	public float ga_atk_rate;
	public float ga_cannon_skill_rate;
	public float ga_cannon_interval_rate;
	public float fighting;
}
