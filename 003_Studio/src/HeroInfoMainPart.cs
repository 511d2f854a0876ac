using UnityEngine;

/// <summary>
/// Top of the hero info: the hero's name and nickname, level, rarity, job level and ship type.
/// </summary>
public class HeroInfoMainPart : MonoBehaviour
{
	[SerializeField] private UILabel m_name			= null;
	[SerializeField] private UILabel m_nickname		= null;
	[SerializeField] private UILabel m_level		= null;
	[SerializeField] private UILabel m_rarity		= null;
	[SerializeField] private UILabel m_job_level	= null;
	[SerializeField] private UILabel m_unit_type	= null;

	public void Setup(SvUserHeroData hero_data)
	{
		Setup(hero_data.hero_id, hero_data.job_level, hero_data.level, hero_data.rarity);
	}

	public void Setup(int hero_id, int job_level, int level, int rarity)
	{
		m_name.text = HeroUtil.GetName(hero_id);
		m_nickname.text = HeroUtil.GetNickname(hero_id);
		m_level.text = HeroUtil.GetHeroLvText(level);
		m_rarity.text = new string('★', Mathf.Max(rarity, 0));
		m_job_level.text = HeroUtil.GetHeroJobLevelStr(job_level);
		m_unit_type.text = HeroUtil.GetUnitTypeName(hero_id, job_level);
	}
}
