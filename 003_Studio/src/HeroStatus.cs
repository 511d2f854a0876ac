using UnityEngine;

/// <summary>
/// A hero's status lines (level, HP, attack, cannon skill and interval) for a given rarity, level,
/// evolution and job level, as HeroUtil computes them.
/// </summary>
public class HeroStatus : MonoBehaviour
{
	public UILabel m_level;

	public UILabel m_hp;

	public UILabel m_atk;

	public UILabel m_cannon_skill;

	public UILabel m_cannon_interval;

	/// <summary>
	/// The awakening and event bonus (add_item, add_exp) do not change these lines; crew_skill and
	/// crew_interval are the crew's additions shown beside the cannon values.
	/// </summary>
	public void SetHero(int hero_id, int rarity, int level, int evo_num, int job_level, bool awoken, int add_item, float add_exp, int crew_skill, int crew_interval)
	{
		this.m_level.text = HeroUtil.GetHeroLvText(level);
		this.m_hp.text = HeroUtil.GetHeroHpText(HeroUtil.GetHP(hero_id, rarity, level, evo_num, job_level));
		this.m_atk.text = HeroUtil.GetHeroAtkText(HeroUtil.GetATK(hero_id, rarity, level, evo_num, job_level));
		this.m_cannon_skill.text = HeroUtil.GetHeroCannonSkillText(HeroUtil.GetHeroCannonSkillValue(hero_id, level, rarity, evo_num, job_level), crew_skill);
		this.m_cannon_interval.text = HeroUtil.GetHeroCannonIntervalText(HeroUtil.GetHeroCannonIntervalValue(hero_id, level, rarity, evo_num, job_level), crew_interval);
	}
}
