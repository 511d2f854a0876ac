// ====================================================================================================
//
// クルー関連ユーティリティ
//
// ====================================================================================================


using UnityEngine;
using System.Collections.Generic;

public static class CrewUtil
{
	/// <summary>
	/// Colour tag put in front of skill names by ColloringSkillName, which closes it with "[-]".
	/// </summary>
	private const string SKILL_COLOR_CODE = "[006aff]";	//スキルの文字列の色

	/// <summary>
	/// The crew skill effect ids under the names the crew list sorts by.
	/// </summary>
	public static class CrewSkillEffect
	{
		/// <summary>
		/// Casting the enum members to int keeps these compile-time constants, so they can be used
		/// where a const int is needed, such as switch cases.
		/// </summary>
		public const int HP_UP = (int)CrewSkillEffectID.HP_UP;
		public const int ATTACK_UP = (int)CrewSkillEffectID.ATTACK_UP;
		public const int CANNON = (int)CrewSkillEffectID.CANNON_SKILL_UP;
		public const int CANNON_INTERVAL = (int)CrewSkillEffectID.CANNON_INTERVAL_UP;
		public const int SHIP_ATTACK_UP = (int)CrewSkillEffectID.SHIP_ATTACK_UP;
		public const int SOLDIER_ATTACK_UP = (int)CrewSkillEffectID.SOLDIER_ATTACK_UP;
		public const int MONSTER_ATTACK_UP = (int)CrewSkillEffectID.MONSTER_ATTACK_UP;
		public const int SHIP_DEFENSE_UP = (int)CrewSkillEffectID.SHIP_DEFENSE_UP;
		public const int SOLDIER_DEFENSE_UP = (int)CrewSkillEffectID.SOLDIER_DEFENSE_UP;
		public const int MONSTER_DEFENSE_UP = (int)CrewSkillEffectID.MONSTER_DEFENSE_UP;
		public const int SKILL_INTERVAL_UP = (int)CrewSkillEffectID.SKILL_INTERVAL_UP;
		public const int MOVE_SPEED_UP = (int)CrewSkillEffectID.MOVE_SPEED_UP;
		public const int SWIM_SPEED_UP = (int)CrewSkillEffectID.SWIM_SPEED_UP;
		public const int CRITICAL_UP = (int)CrewSkillEffectID.CRITICAL_RATE_UP;
		public const int EXP_UP = (int)CrewSkillEffectID.EXP_UP;
		public const int PARALYSIS_UP = (int)CrewSkillEffectID.RESIST_PARALYSIS_UP;
		public const int POISON_UP = (int)CrewSkillEffectID.RESIST_POISON_UP;
		public const int DEBUFF_UP = (int)CrewSkillEffectID.RESIST_DEBUFF_UP;
		public const int CHAIN_HEAL_UP = (int)CrewSkillEffectID.AFTERSHOCK_HEAL_UP;
	}

	/// <summary>
	/// クルーの成長タイプから最大レベルを取得
	/// </summary>
	public static int GetCrewMaxLevel( int growth_type=(int)GROWTH_TYPE.CREW )
	{
		//成長タイプのレベルデータを取得
		Dictionary<int, SvCrewLevelData> data = BaseDataManager.GetCrewLevelDataList(growth_type);

		int max_level = 0;
		if(data != null)
		{
			// The maximum level is the number of level rows for the growth type, so a table with
			// rows for levels 1 to 50 gives 50. Missing data gives 0.
			max_level = data.Values.Count;
		}
		return max_level;
	}

	/// <summary>
	/// ボーナスの文字列を改行で返す
	/// </summary>
	public static string GetCrewBonusStr(long user_crew_id)
	{
		// Returns an empty string for an unknown crew. Each positive stat bonus and each non-zero
		// skill goes on its own line.
		string text = string.Empty;
		if(UserDataManager.Crews.ContainsKey(user_crew_id))
		{
			SvUserCrewData crew_data = UserDataManager.Crews[user_crew_id];

			// HP comes first and so needs no Indention call. The later parts call Indention before
			// appending.
			if(crew_data.hp > 0)//ボーナスがあれば
			{
				string hp_plus = GetHpPlusString(crew_data.hp);
				text += hp_plus;				
			}

			if(crew_data.atk > 0)
			{
				string atk_plus = GetAtkPlusString(crew_data.atk);
				Indention(ref text);
				text += atk_plus;				
			}
			if(crew_data.cannon_skill > 0)
			{
				string cannon_skill_plus = GetCannonSkillPlusString(crew_data.cannon_skill);
				Indention(ref text);
				text += cannon_skill_plus;
			}
			if(crew_data.cannon_interval > 0)
			{
				string cannon_interval_plus = GetCannonIntervalPlusString(crew_data.cannon_interval);
				Indention(ref text);
				text += cannon_interval_plus;
			}

			if(crew_data.skill1_id != 0)
			{
				// Skill lines are coloured through ColloringSkillName.
				string skill1 = GetCrewSkillName(crew_data.skill1_id, true);
				Indention(ref text);
				text += skill1;
			}
			if(crew_data.skill2_id != 0)
			{
				string skill2 = GetCrewSkillName(crew_data.skill2_id, true);	
				Indention(ref text);
				text += skill2;
			}
			if(crew_data.skill3_id != 0)
			{
				string skill3 = GetCrewSkillName(crew_data.skill3_id, true);
				Indention(ref text);
				text += skill3;
			}
		}
		return text;
	}
	//インデント
	private static void Indention(ref string text)
	{
		// Adds a newline only when something is already written, so the text never starts with a
		// blank line.
		if(text != string.Empty)
		{
			//インデント
			text = text + "\n";
		}
	}

	public static string GetHpPlusString(int hp)
	{
		string parameter_name = Localization.Get("CREW_SET_HP");
		string value_name = Localization.Get("CREW_SET_PLUS_VALUE");
		// The localized label, followed by the value formatted into the shared plus-value
		// template.
		return parameter_name + string.Format(value_name, hp);
	}
	public static string GetAtkPlusString(int hp)
	{
		string parameter_name = Localization.Get("CREW_SET_ATK");
		string value_name = Localization.Get("CREW_SET_PLUS_VALUE");
		return parameter_name + string.Format(value_name, hp);
	}
	public static string GetCannonSkillPlusString(int cannon_skill)
	{
		string parameter_name = Localization.Get("CREW_SET_CANNON_SKILL");
		string value_name = Localization.Get("CREW_SET_PLUS_VALUE");
		return parameter_name + string.Format(value_name, cannon_skill);
	}
	public static string GetCannonIntervalPlusString(int cannon_interval)
	{
		string parameter_name = Localization.Get("CREW_SET_CANNON_INTERVAL");
		string value_name = Localization.Get("CREW_SET_PLUS_VALUE");
		return parameter_name + string.Format(value_name, cannon_interval);
	}

	// レベルに応じたパラメータの増加値を計算
	
	// HPの増加値
	public static int GetHpPlus(SvUserCrewData user_crew_data, int level)
	{
		return PlusParam(user_crew_data.base_hp, level);
	}
	// ATKの増加値
	public static int GetAtkPlus(SvUserCrewData user_crew_data, int level)
	{
		return PlusParam(user_crew_data.base_atk, level);
	}
	//砲撃力の増加値
	public static int GetCannonSkillPlus(SvUserCrewData user_crew_data, int level)
	{
		return PlusParam(user_crew_data.base_cannon_skill, level);
	}
	// 砲撃間隔の増加値
	public static int GetCannonIntervalPlus(SvUserCrewData user_crew_data, int level)
	{
		return PlusParam(user_crew_data.base_cannon_interval, level);
	}

	//計算式
	//増加値 = 基本値 + (基本値×倍率 - 基本値) ÷ (最大レベル-1) × (現在のレベル-1)
	private static int PlusParam(int val, int level)
	{
		// The coefficient is the multiplier the base value reaches at CREW_MAX_LEVEL. The increase
		// grows linearly from level 1.
		float param_coefficient = BaseDataManager.GetDefineData(DefineDataType.CREW_PLUS_PARAM_COEFFICIENT);
		float max_level = BaseDataManager.GetDefineData(DefineDataType.CREW_MAX_LEVEL);
		// For example, val 100 with coefficient 2 and max level 50 gives 100 at level 1 and 200 at
		// level 50. At level 25 it gives 100 + 100 / 49 × 24 ≈ 148.98, which truncates to 148.
		return (int)(val + (val * param_coefficient - val) / (max_level - 1f) * (level - 1));
	}

	//クルーのレベルアップの際に必要なフード　今のレベルからだと消費食料　次のレベルから必要食料
	public static int GetUpgradeCost(int crew_id, int next_level, int rarity)
	{
		SvCrewData crew_data = BaseDataManager.GetBaseData().crewList[crew_id];
		// Returns -1 when next_level is above the cap, or when the crew, level or rarity data is
		// missing.
		if(next_level > (int)BaseDataManager.GetDefineData(DefineDataType.CREW_MAX_LEVEL))
		{
			return -1;
		}
		if(crew_data == null)
		{
			return -1;
		}
		// The cost is the next level's req_food_lv times the rarity's level_up_coefficient,
		// truncated to int. For example, 200 × 1.5 gives 300.
		SvCrewLevelData data = BaseDataManager.GetCrewLevelData(crew_data.growth_type, next_level);
		SvCrewRarityData rarity_data = BaseDataManager.GetSvCrewRarityData(crew_data.crew_type_id, rarity);
		if(data == null || rarity_data == null)
		{
			return -1;
		}
		//1回にかかる食料 * 次のレベルで倍率(高レアほど高い)
		return (int)(data.req_food_lv * rarity_data.level_up_coefficient);
	}
	//SvUserCrewData から
	public static int GetUpgradeCost(SvUserCrewData user_crew_data)
	{
		// The next level is the crew's current level plus one.
		return GetUpgradeCost(user_crew_data.crew_id, user_crew_data.level + 1, user_crew_data.rarity);
	}
	//user_crew_id から
	public static int GetUpgradeCost(long user_crew_id)
	{
		if(!UserDataManager.Crews.ContainsKey(user_crew_id))
		{
			return -1;
		}
		return GetUpgradeCost(UserDataManager.Crews[user_crew_id]);
	}

	// クルー解雇コスト
	public static int GetReleaseCost(int crew_id, int now_level, int rarity)
	{
		SvCrewData crew_data = BaseDataManager.GetBaseData().crewList[crew_id];
		if(crew_data == null)
		{
			return -1;
		}
		SvCrewLevelData data = BaseDataManager.GetCrewLevelData(crew_data.growth_type, now_level);
		SvCrewRarityData rarity_data = BaseDataManager.GetSvCrewRarityData(crew_data.crew_type_id, rarity);
		if(data == null || rarity_data == null)
		{
			return -1;
		}
		//今のレベルで食料DB * 放出時倍率
		int cost = (int)(data.req_food_fire * rarity_data.fire_coefficient);
		SvCampaignData campaign_data;
		// With no area or quest arguments, both calls reach the first campaign of this type, so
		// the rate applied comes from the entry whose time window was checked. In test mode
		// HasCampaign returns false, so the full cost is charged.
		if(CampaignUtil.IsCampaignValid(CampaignTypeDef.CREW_REMOVE_FREE) &&
			CampaignUtil.HasCampaign(out campaign_data, CampaignTypeDef.CREW_REMOVE_FREE))
		{
			// param1 is a percentage. For example, cost 300 with param1 50 gives 150, and param1 0
			// makes the release free.
			cost = cost * campaign_data.param1 / 100;
		}
		return cost;
	}
	//解雇コスト
	public static int GetReleaseCost(SvUserCrewData user_crew_data)
	{
		return GetReleaseCost(user_crew_data.crew_id, user_crew_data.level, user_crew_data.rarity);
	}
	public static int GetReleaseCost(long user_crew_id)
	{
		if(!UserDataManager.Crews.ContainsKey(user_crew_id))
		{
			return -1;
		}
		return GetReleaseCost(UserDataManager.Crews[user_crew_id]);
	}

	// クルースキル名を取得
	public static string GetCrewSkillName(int skill_id, bool coloring)
	{
		// Returns "name[description]", with the skill's effect_param formatted into the
		// description. An unknown skill id gives an empty string.
		SvCrewSkillData skill_data = BaseDataManager.GetCrewSkillData(skill_id);
		if(skill_data != null)
		{
			string crew_skill_name = DataTableManager.GetText(skill_data.skill_text_id);
			string crew_skill_desc = DataTableManager.GetText(skill_data.explain_text_id);
			string crew_skill_value = string.Format(crew_skill_desc, skill_data.effect_param);

			string skill_name = crew_skill_name + "[" + crew_skill_value + "]";
			if(coloring)
			{
				ColloringSkillName(ref skill_name);
			}
			return skill_name;
		}
		return string.Empty;
	}
	//パラメータをもらい値をうまくつける version
	public static string GetCrewSkillName(int skill_id, int value)
	{
		// The same as the other overload, but it formats the given value instead of effect_param
		// and never adds colour.
		SvCrewSkillData skill_data = BaseDataManager.GetCrewSkillData(skill_id);
		if(skill_data != null)
		{
			string crew_skill_name = DataTableManager.GetText(skill_data.skill_text_id);
			string crew_skill_desc = DataTableManager.GetText(skill_data.explain_text_id);
			string crew_skill_value = string.Format(crew_skill_desc, value);
			return crew_skill_name + "[" + crew_skill_value + "]";
		}
		return string.Empty;
	}
	public static void ColloringSkillName(ref string skill_name)
	{
		skill_name = SKILL_COLOR_CODE + skill_name + "[-]";
	}


	//指定したスキルエフェクトを発動させるパラメータはいくつか
	public static int GetCrewSkillEffectParam(long crew_id, int effect_id)
	{
		// Returns 0 for a crew id that is not owned.
		if(UserDataManager.Crews.ContainsKey(crew_id))
		{
			SvUserCrewData crew = UserDataManager.Crews[crew_id];
			return GetCrewSkillEffectParam(crew, effect_id);
		}
		return 0;
	}
	//SvUserCrewData Version
	public static int GetCrewSkillEffectParam(SvUserCrewData crew, int effect_id)
	{
		// Adds up the effect_param of every slot whose skill has this effect. For example, skill1
		// ATTACK_UP 5 and skill3 ATTACK_UP 3 give 8. Non-matching or unknown skills add 0.
		int effect_value = 0;
		
		effect_value += SkillEffectParam(crew.skill1_id, effect_id);
		
		effect_value += SkillEffectParam(crew.skill2_id, effect_id);
		
		effect_value += SkillEffectParam(crew.skill3_id, effect_id);
		
		return effect_value;
	}
	//指定したクルースキルを持つクルーが一人でもいれば true
	public static bool IsValidSkillEffect(int effect_id)
	{
		foreach(SvUserCrewData crew in UserDataManager.Crews.Values)
		{
			// Stops at the first slot of any crew with a positive value. A zero or negative
			// effect_param does not count.
			if( SkillEffectParam(crew.skill1_id, effect_id) > 0 )
			{
				return true;
			}

			if( SkillEffectParam(crew.skill2_id, effect_id) > 0 )
			{
				return true;
			}

			if( SkillEffectParam(crew.skill3_id, effect_id) > 0 )
			{
				return true;
			}
		}

		return false;
	}
	//指定したスキルの値も承る
	private static int SkillEffectParam(int skill_id, int effect_id)
	{
		int skill_param = 0;
		SvCrewSkillData skill_data = BaseDataManager.GetCrewSkillData(skill_id);
		
		if(skill_data != null)
		{
			// A skill with a different effect contributes 0.
			if(skill_data.effect_id == effect_id)
			{
				skill_param = skill_data.effect_param;
			}
		}
		
		return skill_param;
	}

	//売却によって得られる量
	public static int GetSellPrice(long[] user_crew_ids)
	{
		int price = 0;
		// Each id is priced separately, so an id listed twice is counted twice, and unknown ids
		// add 0.
		foreach(long user_crew_id in user_crew_ids)
		{
			price += GetSellPrice(user_crew_id);
		}
		return price;
	}
	//一人分
	public static int GetSellPrice(long user_crew_id)
	{
		int price = 0;
		if(UserDataManager.Crews.ContainsKey(user_crew_id))
		{
			SvUserCrewData crew = UserDataManager.Crews[user_crew_id];
			// The price depends only on the crew's rarity.
			SvUnitSellingData sell_data = BaseDataManager.GetSvUnitSellingData(crew.rarity);
			price = sell_data.crew_price;
		}
		return price;
	}
	//未装備の提督のみのクルーの数
	public static int GetUnsetCrewCount()
	{
		int crew_num = 0;
		//持ってるクルーを全検索
		foreach(SvUserCrewData user_crew_data in UserDataManager.Crews.Values)
		{
			//誰かと紐付いているクルーじゃない
			if(!UserDataManager.Heroes.ContainsKey(user_crew_data.user_hero_id))
			{
				++crew_num;
			}
		}
		return crew_num;
	}
}
