/// <summary>
/// Describes one row of a hero's skill list. The constructor looks up the hero's server and client
/// records by hero id. When a skill entry is given, it also looks up the client skill record and,
/// through that record's key id, the server skill record. The getters then derive display text and
/// lock state from those records plus the hero level and job level passed in. IsOpenSkill and
/// Context apply the same three lock checks in the same order, so a change to one needs the same
/// change in the other. AreaSP rows take their name and text from the hero's event record instead
/// of from skill data.
/// </summary>
public class HeroInfoSkillData {
	private HeroInfoSkillType m_type;
	private int m_hero_id;
	private int m_hero_level;
	private int m_job_level;
	private SkillOneData m_skill_data;
	// 使ってないが念のため。
	private int m_index;
	private ClHeroSkillData m_cl_skill_data;
	private SvHeroSkillData m_sv_skill_data;
	private SvHeroData m_sv_hero_data;
	private ClHeroData m_cl_hero_data;

	public HeroInfoSkillData(HeroInfoSkillType type, int hero_id, int hero_level, int job_level, SkillOneData skill_data) {
		m_type = type;
		m_hero_id = hero_id;
		m_job_level = job_level;
		m_sv_hero_data = BaseDataManager.GetBaseData().heroList[hero_id];
		m_cl_hero_data = DataTableManager.GetData<ClHeroData>(hero_id);
		m_hero_level = hero_level;
		m_skill_data = skill_data;

		// With a null skill entry both skill records stay null, so SvSkillData and ClSkillData
		// return null and IntervalTime returns 0.
		if (skill_data != null) {
			m_cl_skill_data = DataTableManager.GetData<ClHeroSkillData>(skill_data.skill_id);
			// The server skill is found through the client record's key id rather than skill_id
			// itself, so the client table needs an entry for the skill.
			m_sv_skill_data = BaseDataManager.GetBaseData().heroSkillList[m_cl_skill_data.key.id];
		}
	}

	public HeroInfoSkillType SkillType {
		get {
			return m_type;
		}
	}

	public int HeroID {
		get {
			return m_hero_id;
		}
	}

	public int HeroLevel {
		get {
			return m_hero_level;
		}
	}

	public int JobLevel {
		get {
			return m_job_level;
		}
	}

	public SkillOneData SkillOneData {
		get {
			return m_skill_data;
		}
	}

	public SvHeroSkillData SvSkillData {
		get {
			return m_sv_skill_data;
		}
	}

	public ClHeroSkillData ClSkillData {
		get {
			return m_cl_skill_data;
		}
	}

	/// <summary>
	/// A row with no skill entry counts as open. Otherwise it is locked if it is a job-change skill
	/// before the job change, an awakening skill before the hero is awoken, or its required level
	/// is above the hero level. For example, required level 30 with hero level 25 gives false, and
	/// with hero level 30 gives true.
	/// </summary>
	public bool IsOpenSkill {
		get {
			if (m_skill_data != null) {
				if (SkillType == HeroInfoSkillType.JobChangeSkill  && !IsJobChanged) {
					return false;
				}
				if (m_skill_data.awaken == 1 && !HeroUtil.IsAwoken(m_hero_id)) {
					return false;
				}
				if (m_skill_data.level > m_hero_level) {
					return false;
				}
			}
			return true;
		}
	}

	public bool IsJobChanged {
		get {
			return HeroUtil.IsJobChanged(JobLevel);
		}
	}

	// エリアスペシャルを持っているか?
	public bool HasSpecial {
		get {
			return m_sv_hero_data.sp_event_id != 0;
		}
	}

	// エリアスペシャルは発動可能か? SPスキルを持っているかは、判定せずに、発動期間の設定があるかどうかで判定する。
	public bool IsSpecialAvailability {
		get {
			// Only the end of the period is checked: the event must exist and the current time
			// must be before term_end, and no start time is consulted.
			SvEventData event_data = BaseDataManager.GetBaseData().eventList[m_sv_hero_data.sp_event_id];
			if (event_data != null) {
				var end_date = TimeUtil.GetDateTime(event_data.term_end, true);
				if(TimeUtil.Now < end_date) {
					return true;
				}
			}
			return false;
		}
	}

	public string Title {
		get {
			switch (m_type) {
			case HeroInfoSkillType.Tokusei:
				return Localization.Get("HERO_INFO_TOKUSEI");
			case HeroInfoSkillType.ActiveSkill:
				return Localization.Get("HERO_INFO_ACTIVE_SKILL");
			case HeroInfoSkillType.PassiveSkill:
				return Localization.Get("HERO_INFO_PASSIVE_SKILL");
			case HeroInfoSkillType.JobChangeSkill:
				return Localization.Get("HERO_INFO_JOB_CHANGE_SKILL");
			case HeroInfoSkillType.AreaSP:
				return Localization.Get("HERO_INFO_EVENT_SPECIAL");
			default:
				return string.Empty;
			}
		}
	}

	public string SkillName {
		get {
			if(m_type == HeroInfoSkillType.AreaSP) {
				// エリアスペシャルはキャラごとの決められたイベントスキルをさす。
				int event_id = m_sv_hero_data.sp_event_id;
				SvEventData event_data = BaseDataManager.GetBaseData().eventList[event_id];
				string format = Localization.Get("HERO_INFO_EVENT_SPECIAL_AREA");
				return string.Format(format, event_data.name);
			}

			if(m_type == HeroInfoSkillType.Tokusei) {
				return HeroUtil.GetUnitTypeName(m_sv_hero_data.id, m_job_level);    // 派閥でスキル名が変わる場合があるため、派閥名を返している
			}

			if (m_sv_skill_data != null) {
				return m_sv_skill_data.name;
			}
			return string.Empty;
		}
	}

	public string Context { get {
			if(m_type == HeroInfoSkillType.AreaSP) {
				// エリアスペシャルはキャラごとの決められたイベントスキルをさす。
				int event_id = m_sv_hero_data.sp_event_id;
				SvEventData event_data = BaseDataManager.GetBaseData().eventList[event_id];
				string format = Localization.Get("HERO_INFO_EVENT_SPECIAL_CONTEXT_STYLE");
				return string.Format(format, event_data.name, m_sv_hero_data.sp_add);
			}

			if (m_type == HeroInfoSkillType.Tokusei) {
				return HeroUtil.GetUnitTypeDescription(m_sv_hero_data.id, m_job_level);    // 派閥でスキル説明が変わる場合があるため、派閥の説明を返している
			}


			string context = string.Empty;
			if (m_skill_data != null) {
				// For a locked skill exactly one reason line is prepended, chosen in IsOpenSkill's
				// order. For example, required level 30 at hero level 25 yields the need-level
				// text formatted with 30, then a newline, then the skill's explanation.
				if (!IsOpenSkill) {
					if (SkillType == HeroInfoSkillType.JobChangeSkill && !IsJobChanged) {
						context += Localization.Get("HERO_INFO_JOB_CHANGE_COMPLETE");
					} else if(m_skill_data.awaken == 1 && !HeroUtil.IsAwoken(m_hero_id)) {
						context += Localization.Get("HERO_INFO_ACQUIRED_QUEST_CLEAR");
					} else if(m_hero_level < m_skill_data.level) {
						context += string.Format(Localization.Get("HERO_INFO_SKILL_NEED_LEVEL"), m_skill_data.level);
					}
				}
				if(context != string.Empty) {
					context += "\n";
				}
				context += m_sv_skill_data.explanation;
			}
			return context;
	} }

	/// <summary>
	/// The mini window shows the usual-use text when this returns 0.
	/// </summary>
	public float IntervalTime {
		get {
			if (SvSkillData != null) {
				return SvSkillData.first_wait_time;
			}
			return 0;
		}
	}
}
