/// <summary>
/// A hero skill (master table row): its kind, attack, conditions and passive effects.
/// </summary>
public class ClHeroSkillData
{
	public DataTableKey key;

	public BTL_SKILL_TYPE skill_type;
	public BTL_MOTION motion;
	public int attack_id;
	public int sub_skill_id;					// 続けて発動するスキル
	public SKILL_ATTACK_RANGE_TYPE skill_range_type;
	public int need_target;
	public int ship_skill_attack_idx;
	public int condition_attack;
	public SKILL_ATTACK_RANGE_TYPE condition_skill_range_type;
	/// <summary>
	/// Two condition slots, each a kind paired with its value: condition_val1 goes with
	/// condition_type1, and condition_val2 with condition_type2.
	/// </summary>
	public SKILL_CONDITION condition_type1;
	public float condition_val1;
	public SKILL_CONDITION condition_type2;
	public float condition_val2;
	public SKILL_NECESSARY_CONDITION necessary_condition;
	public int necessary_val;
	public SkillPassiveOneData[] passive_data;
	/// <summary>
	/// Passive fields come in pairs, each an id or index followed by its prob field: psv_atk_id
	/// with psv_atk_prob, and psv_ship_weapon_idx with psv_ship_weapon_prob.
	/// </summary>
	public int psv_atk_id;
	public float psv_atk_prob;
	public int psv_ship_weapon_idx;
	public float psv_ship_weapon_prob;
}
