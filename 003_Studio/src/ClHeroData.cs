/// <summary>
/// A hero (master table row): unit type, growth, parameters from level 1 to max, model and texts.
/// </summary>
public class ClHeroData
{
	public DataTableKey key;

	public int unit_type_id;
	public int character_id;
	public int personal_id;
	public int growth_type;						// 経験値テーブルの種類
	public int init_rarity;
	public int init_hp;
	public int max_hp;
	public int init_atk;
	public int max_atk;
	public float init_cannon_skill;
	public float max_cannon_skill;
	public float init_cannon_interval;
	public float max_cannon_interval;
	public float[] job_change_hp_coef;			// 転職段階ごとの倍率
	public float[] job_change_atk_coef;
	public float[] job_change_c_skill_coef;
	public float[] job_change_c_interval_coef;
	public int sp_event_id;						// 特効イベント
	public int sp_add;
	public float sp_exp_rate;
	public string mdl_name;
	public float scale;
	public string buki_r_mdl_id;				// "none"なら持たない
	public string buki_l_mdl_id;
	public int uid_hero_levelup_shout;
	public int poster_get_method1;				// 手配書入手方法テキストID
	public int poster_get_method2;
	public string poster_get_method_change_date;
}
