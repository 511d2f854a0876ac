/// <summary>
/// Resolves a hero's skill set from the base hero list entry, chosen through a user hero id, a user
/// record or an explicit hero id; the job level decides which skill Tokusei returns.
/// </summary>
public class SkillSetWork
{
	private SvHeroData m_sv_hero_data;

	private int m_hero_level;

	private int m_job_level;

	public SkillOneData Tokusei
	{
		get
		{
			// Job level 1 uses job_change_skills[0] and any higher level uses [1], each wrapped as
			// level 1, awaken 0. A zero id, or a job level of 0 or below, falls back to the
			// entry's own tokusei_data.
			if (m_job_level > 0)
			{
				if (m_job_level == 1)
				{
					int num = m_sv_hero_data.job_change_skills[0];
					if (num != 0)
					{
						SkillOneData skillOneData = new SkillOneData();
						skillOneData.skill_id = num;
						skillOneData.level = 1;
						skillOneData.awaken = 0;
						return skillOneData;
					}
				}
				else
				{
					int num2 = m_sv_hero_data.job_change_skills[1];
					if (num2 != 0)
					{
						SkillOneData skillOneData2 = new SkillOneData();
						skillOneData2.skill_id = num2;
						skillOneData2.level = 1;
						skillOneData2.awaken = 0;
						return skillOneData2;
					}
				}
			}
			return m_sv_hero_data.tokusei_data;
		}
	}

	public SkillOneData[] SkillData
	{
		get
		{
			return m_sv_hero_data.skill_data;
		}
	}

	public SkillOneData JCSkill
	{
		get
		{
			// Always built from job_change_skills[2] with awaken 1, even when that id is zero;
			// each read makes a new object.
			SkillOneData skillOneData = new SkillOneData();
			skillOneData.skill_id = m_sv_hero_data.job_change_skills[2];
			skillOneData.level = 1;
			skillOneData.awaken = 1;
			return skillOneData;
		}
	}

	public SkillSetWork(long user_hero_id)
	{
		SvUserHeroData svUserHeroData = UserDataManager.Heroes[user_hero_id];
		m_sv_hero_data = BaseDataManager.GetBaseData().heroList[svUserHeroData.hero_id];
		m_hero_level = svUserHeroData.level;
		m_job_level = svUserHeroData.job_level;
	}

	public SkillSetWork(SvUserHeroData user_hero_data)
	{
		m_sv_hero_data = BaseDataManager.GetBaseData().heroList[user_hero_data.hero_id];
		m_hero_level = user_hero_data.level;
		m_job_level = user_hero_data.job_level;
	}

	public SkillSetWork(int hero_id, int hero_level = 1, int job_level = 0)
	{
		m_sv_hero_data = BaseDataManager.GetBaseData().heroList[hero_id];
		m_hero_level = hero_level;
		m_job_level = job_level;
	}
}
