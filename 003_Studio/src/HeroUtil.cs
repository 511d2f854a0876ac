/*
 * Static helpers that derive hero stats, display text, textures, voices and status flags by
 * combining master data from BaseDataManager and DataTableManager with the player's data in
 * UserDataManager. Stat methods interpolate linearly from an initial value at level 1 to a maximum
 * value at HERO_MAX_LEVEL, then scale by rarity, evolution and job change coefficients. Overloads
 * that take a user hero id look up the stored hero and forward its rarity, evolution count and job
 * level to the master-data overloads. Crew bonus methods sum skill effects over the soldier team
 * of the same user hero id. The class holds no state of its own, so master and user data must
 * already be loaded before any call.
 */
using System;
using System.Collections.Generic;
using static UserData;
using UnityEngine;

// <summary>
// 英雄に関するユーティリティ
// </summary>
public static class HeroUtil
{
	/// <summary>
	/// Builds a user-hero record from raw parameters instead of reading the player's data. The user
	/// hero id and exp are zero, and HP, ATK and both cannon values come from this class's
	/// formulas, so they match a stored hero with the same level, rarity, evolution count and job
	/// level. The cannon methods take level before rarity, while GetHP and GetATK take rarity
	/// before level.
	/// </summary>
	public static SvUserHeroData Convert2UserData( int hero_id, int level, int rarity, int evo_num, int slot_num, bool is_awaoken, int job_level = 0 )
	{
		SvUserHeroData user_hero = new SvUserHeroData();

		user_hero.user_hero_id		 = 0;
		user_hero.hero_id			 = hero_id;
		user_hero.rarity			 = rarity;
		user_hero.level				 = level;
		user_hero.hp				 = GetHP( hero_id, rarity, level, evo_num, job_level );
		user_hero.atk				 = GetATK( hero_id, rarity, level, evo_num, job_level );
		user_hero.cannon_interval	 = GetHeroCannonIntervalValue( hero_id, level, rarity, evo_num, job_level );
		user_hero.cannon_skill		 = GetHeroCannonSkillValue( hero_id, level, rarity, evo_num, job_level );
		user_hero.evolve_count		 = evo_num;
		// Awakened heroes get awakening_type 2 and all others get 0; no other value is produced
		// here.
		user_hero.awakening_type	 = is_awaoken ? 2 : 0;
		user_hero.slot_num			 = slot_num;
		user_hero.exp				 = 0;
		// hero_id must exist in heroList; the personal id links this hero to the shared personal
		// entry that names and awakening checks read.
		user_hero.personal_id		 = BaseDataManager.GetBaseData().heroList[hero_id].personal_id;
		user_hero.job_level			 = job_level;
        return user_hero;
	}

	/// <summary>
	/// 初期の英雄レアリティの取得
	/// </summary>
	public static int GetInitRarity( int hero_id )
	{
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		return hero_data.init_rarity;
	}

	/// <summary>
	/// 初期のコンボ枠の取得
	/// </summary>
	public static int GetInitSlotNum( int hero_id )
	{
		// The slot count depends only on the hero's starting rarity, not its current rarity:
		// init_rarity selects the rarity entry, and that entry's init_slot_num is returned.
		int init_rarity = GetInitRarity( hero_id );
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList [init_rarity];
		return rarity_data.init_slot_num;
	}

	/// <summary>
	/// HPの算出
	/// </summary>
	public static int GetHP( int hero_id, int rarity, int level, int evo_num, int jobchange_level )
	{
		// HP is interpolated from init_hp at level 1 toward max_hp at HERO_MAX_LEVEL. It is then
		// multiplied by the rarity, evolution and job change coefficients in that order and
		// truncated to int.
		float hp = 0.0f;

		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		SvHeroEvolutionData evo_data = BaseDataManager.GetBaseData().heroEvolutionList[ evo_num ];

		int max_hp	 = hero_data.max_hp;
		int min_hp	 = hero_data.init_hp;

		int diff_hp	 = max_hp - min_hp;
		int per_level = (int)BaseDataManager.GetDefineData( DefineDataType.HERO_MAX_LEVEL );
		// The step diff_hp / (per_level - 1) is integer division, so it is truncated before being
		// multiplied by the level. Example: init 100, max 1000, HERO_MAX_LEVEL 100 gives a step of
		// 900 / 99 = 9. Level 50 then yields 100 + 9 * 49 = 541, and level 100 yields 991 rather
		// than 1000. HERO_MAX_LEVEL must be greater than 1, or this division by zero throws.
		hp = min_hp + (diff_hp / (per_level - 1)) * (level - 1);
		
		// A coefficient of zero or below is skipped, so it acts as 1 instead of zeroing the HP;
		// the evolution coefficient below follows the same rule.
		if( 0.0f < rarity_data.hp_coefficient )
		{
			hp = hp * rarity_data.hp_coefficient;
		}

		if( 0.0f < evo_data.hp_coefficient )
		{
			hp = hp * evo_data.hp_coefficient;
		}

		float jobchange_coef = 1.0f;
		// The job change coefficient comes from the hero's array at index jobchange_level - 1, so
		// job level 1 reads the first entry, and the array needs at least jobchange_level entries.
		// Job level 0, a null array or an empty array keeps the neutral 1, and a stored value of
		// zero or below is ignored by the check that follows.
		if( 0 < jobchange_level && hero_data.job_change_hp_coef != null && 0 < hero_data.job_change_hp_coef.Length )
		{
			jobchange_coef = hero_data.job_change_hp_coef[jobchange_level-1];
		}
		if( 0.0f < jobchange_coef ) 
		{
			hp *= jobchange_coef;
		}
		
		// The cast truncates toward zero; for example, 541 * 1.5 = 811.5 returns 811.
		return (int)hp;
	}

	/// <summary>
	/// ATKの算出
	/// </summary>
	public static int GetATK( int hero_id, int rarity, int level, int evo_num, int jobchange_level )
	{
		// Same calculation as GetHP but on init_atk, max_atk and the atk coefficients, including
		// the truncated per-level step and the skipping of non-positive coefficients.
		float atk = 0.0f;

		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		SvHeroEvolutionData evo_data = BaseDataManager.GetBaseData().heroEvolutionList[ evo_num ];

		int max_atk = hero_data.max_atk;
		int min_atk = hero_data.init_atk;

		int diff_atk = max_atk - min_atk;
		int per_level = (int)BaseDataManager.GetDefineData( DefineDataType.HERO_MAX_LEVEL );
		atk = min_atk + (diff_atk / (per_level - 1)) * (level - 1);
		
		if( 0.0f < rarity_data.atk_coefficient )
		{
			atk = atk * rarity_data.atk_coefficient;
		}

		if( 0.0f < evo_data.atk_coefficient )
		{
			atk = atk * evo_data.atk_coefficient;
		}

		float jobchange_coef = 1.0f;
		if( 0 < jobchange_level && hero_data.job_change_atk_coef != null && 0 < hero_data.job_change_atk_coef.Length )
		{
			jobchange_coef = hero_data.job_change_atk_coef[jobchange_level-1];
		}
		if( 0.0f < jobchange_coef ) 
		{
			atk *= jobchange_coef;
		}

        return (int)atk;
	}

	/// <summary>
	/// 戦艦技の算出
	/// </summary>
	public static int GetHeroCannonSkillValue( int heroId, int level, int rarity, int evo_num, int jobchange_level )
	{
		// Unlike GetHP and GetATK, the rarity and evolution coefficients are multiplied without a
		// positive check, so a zero coefficient makes the result 0. Only the job change
		// coefficient falls back to 1 when it is zero or below.
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ heroId ];
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroEvolutionData evo_data = BaseDataManager.GetBaseData().heroEvolutionList[ evo_num ];

		float jobchange_coef = 1.0f;
		if( 0 < jobchange_level && hero_data.job_change_c_skill_coef != null && 0 < hero_data.job_change_c_skill_coef.Length )
		{
			jobchange_coef = hero_data.job_change_c_skill_coef[jobchange_level-1];
		}
		if( jobchange_coef <= 0.0f ) 
		{
			jobchange_coef = 1.0f;
		}

		int per_level = (int)BaseDataManager.GetDefineData( DefineDataType.HERO_MAX_LEVEL );
		// Interpolates between init and max cannon skill over HERO_MAX_LEVEL in the same shape as
		// GetHP, multiplies by all three coefficients and truncates the product to int.
		return (int)((hero_data.init_cannon_skill + (hero_data.max_cannon_skill - hero_data.init_cannon_skill) / (per_level - 1) * (level - 1))
			* rarity_data.cannon_skill_coefficient * evo_data.cannon_skill_coefficient * jobchange_coef);
	}

	/// <summary>
	/// 戦艦技（次弾）の算出
	/// </summary>
	public static int GetHeroCannonIntervalValue( int heroId, int level, int rarity, int evo_num, int jobchange_level )
	{
		// Mirrors GetHeroCannonSkillValue on the interval fields and interval coefficients, with
		// the same unconditional rarity and evolution factors.
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ heroId ];
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroEvolutionData evo_data = BaseDataManager.GetBaseData().heroEvolutionList[ evo_num ];
		
		float jobchange_coef = 1.0f;
		if( 0 < jobchange_level && hero_data.job_change_c_interval_coef != null && 0 < hero_data.job_change_c_interval_coef.Length )
		{
			jobchange_coef = hero_data.job_change_c_interval_coef[jobchange_level-1];
		}
		if( jobchange_coef <= 0.0f ) 
		{
			jobchange_coef = 1.0f;
		}
		int per_level = (int)BaseDataManager.GetDefineData( DefineDataType.HERO_MAX_LEVEL );
		return (int)((hero_data.init_cannon_interval + (hero_data.max_cannon_interval - hero_data.init_cannon_interval) / (per_level - 1) * (level - 1))
			* rarity_data.cannon_interval_coefficient * evo_data.cannon_interval_coefficient * jobchange_coef);
	}

	/// <summary>
	/// 名前の取得
	/// </summary>
	public static string GetName( long user_hero_id )
	{
		// Resolves the player's hero to its master hero id and defers to the int overload.
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		return GetName( user_hero.hero_id );
	}

	/// <summary>
	/// 名前の取得
	/// </summary>
	public static string GetName( int hero_id )
	{
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		// The name is read from the personal entry, not the hero entry, so every hero variant that
		// shares a personal id shows the same name.
		SvHeroPersonalData personal_data = BaseDataManager.GetBaseData().heroPersonalList[ hero_data.personal_id ];

		// A null personal entry yields a null name rather than an empty string.
		if( personal_data == null )
		{
			return null;
		}

		return DataTableManager.GetText( personal_data.name_text_id );
	}

	/// <summary>
	/// 名前の取得
	/// </summary>
	public static string GetNamePersonalID( int personal_id )
	{
		// Same lookup as GetName(int), keyed directly by the personal id.
		SvHeroPersonalData personal_data = BaseDataManager.GetBaseData().heroPersonalList[ personal_id ];

		if( personal_data == null )
		{
			return null;
		}

		return DataTableManager.GetText( personal_data.name_text_id );
	}

	/// <summary>
	/// ニックネームの取得
	/// </summary>
	public static string GetNickname( int hero_id )
	{
		string nick_name = null;

		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		SvHeroPersonalData personal = BaseDataManager.GetBaseData().heroPersonalList[ hero_data.personal_id ];

		// The awakened nickname is chosen when any variant sharing this personal id is awakened in
		// the player's unlock data (see IsAwoken), not according to a particular user hero.
		if( IsAwoken( hero_id ) )
		{
			nick_name = personal.nickname_awakening;
		}
		else
		{
			nick_name = personal.nickname;
		}

		return nick_name;
	}

	/// <summary>
	/// 説明文の取得
	/// </summary>
	public static string GetCaption( int hero_id )
	{
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		SvHeroPersonalData personal = BaseDataManager.GetBaseData().heroPersonalList[ hero_data.personal_id ];

		// The description is returned as stored, without going through DataTableManager.GetText.
		return personal.description;
	}

    /// <summary>
    /// 覚醒クエストを受けている英雄IDの取得
    /// </summary>
    public static int GetUnderAwakeningQuestPlayingHeroId(int personal_id)
    {
        HeroPersonalData personal_data = BaseDataManager.GetHeroPersonalData(personal_id);

        // Scans each hero variant of the personal id; a variant without an unlock record is
        // skipped.
        foreach (SvHeroData hero in personal_data.m_heroes)
        {
            SvUnlockData d = UserDataManager.GetUnlockData((int)DataCategoryID.HERO, hero.id);
            if (d == null)
            {
                continue;
            }
            // param_0 is compared as a string with START_AWAKENING_QUEST written as a decimal
            // number, so only an exact textual match counts.
            if (d.param_0 == ((int)AwakeningState.START_AWAKENING_QUEST).ToString())
            {
                return hero.id;
            }
        }

        // With no match, the first variant is returned as the default, so m_heroes must contain at
        // least one hero.
        return personal_data.m_heroes[0].id;
    }

    /// <summary>
    /// キャラクター画像パスの取得
    /// </summary>
    public static string GetTexturePath(int hero_id, CharacterData.CHARA_TEX_SIZE size)
    {
        // GetTextureName picks the normal or awakened art. An empty name or "-1" means no texture
        // and yields null instead of a path.
        string tex = GetTextureName(hero_id, size);

        if (string.IsNullOrEmpty(tex) || tex.Equals("-1"))
        {
            return null;
        }

        // パスは Drama 側を使用する
        return Drama.LoadRequierment.CHARA_TEX_PATH[(int)size] + tex + ".png";

    }

    /// <summary>
    /// キャラクター画像パスの取得
    /// </summary>
    public static string GetTexturePath(int chara_id, CharacterData.CHARA_TEX_SIZE size, HeroAwakeningTypeDef awakening)
    {
        // Same path building, but the caller supplies the character id and awakening state
        // directly instead of deriving them from a hero.
        string tex = GetTextureName(chara_id, size, awakening);

        if (string.IsNullOrEmpty(tex) || tex.Equals("-1"))
        {
            return null;
        }

        // パスは Drama 側を使用する
        return Drama.LoadRequierment.CHARA_TEX_PATH[(int)size] + tex + ".png";
    }

    /// <summary>
    /// Maps the hero to its character through the client hero data and picks the awakened variant
    /// when IsAwoken reports the hero's personal as awakened.
    /// </summary>
    public static string GetTextureName(int hero_id, CharacterData.CHARA_TEX_SIZE size)
    {
        ClHeroData hero_data = DataTableManager.GetData<ClHeroData>(hero_id);
        int chara_id = hero_data.character_id;

        if (IsAwoken(hero_id))
        {
            return GetTextureName(chara_id, size, HeroAwakeningTypeDef.Awakening);
        }
        return GetTextureName(chara_id, size, HeroAwakeningTypeDef.Normal);
    }

    public static string GetTextureName(int chara_id, CharacterData.CHARA_TEX_SIZE size, HeroAwakeningTypeDef awakening)
    {
        CharacterData chara_data = DataTableManager.GetData<CharacterData>(chara_id);
        if (chara_data == null)
        {
            return null;
        }
        // LL_BG returns the background path regardless of awakening, and it bypasses the empty and
        // "-1" check applied below.
        if (size == CharacterData.CHARA_TEX_SIZE.LL_BG)
        {
            return chara_data.chara_bg_tex_path;
        }
        string tex;
        // States up to and including AwakeningEffectDoing use tex_0, and every later state uses
        // tex_1; chara_tex_data is indexed by the numeric value of the size enum.
        if(awakening <= HeroAwakeningTypeDef.AwakeningEffectDoing)
        {
            tex = chara_data.chara_tex_data[(int)size].tex_0;
        }
        else
        {
            tex = chara_data.chara_tex_data[(int)size].tex_1;
        }

        // Empty or "-1" entries mark missing art and are turned into null.
        if (string.IsNullOrEmpty(tex) || tex.Equals("-1"))
        {
            return null;
        }
        return tex;
    }

	/// <summary>
	/// 図鑑で覚醒済みかの取得
	/// </summary>
	public static bool IsAwoken( int hero_id )
	{
		// Awakening is tracked per personal, so every hero variant sharing the personal id is
		// checked, not only hero_id.
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		HeroPersonalData personal_data = BaseDataManager.GetHeroPersonalData( hero_data.personal_id );

		foreach (SvHeroData hero in personal_data.m_heroes)
		{
			SvUnlockData d = UserDataManager.GetUnlockData((int)DataCategoryID.HERO, hero.id);
			if (d == null)
			{
				continue;
			}
			int awakening_status = 0;
			// param_0 must parse as an integer, so non-numeric values are ignored. States compare
			// by their numeric enum order, so STOP_AWAKENING_QUEST and any later state count as
			// awakened, and the first match ends the scan.
			if( int.TryParse( d.param_0, out awakening_status ) && awakening_status >= (int)AwakeningState.STOP_AWAKENING_QUEST )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 覚醒済みの状態か
	/// </summary>
	public static bool IsAwoken( HeroAwakeningTypeDef type )
	{
		// Relies on the enum's numeric order: Awakening and every value after it count as
		// awakened.
		return (int)type >= (int)HeroAwakeningTypeDef.Awakening;
	}

	/// <summary>
	/// 必要なEXPの算出
	/// 次のレベルに上がるために必要なEXPを算出し返す
	/// </summary>
	public static int GetNextLevelRequierExp( SvUserHeroData user_hero, int level )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ user_hero.rarity ];

		// The target level is clamped to the current rarity's levelcap. Example: level 10 with cap
		// 60 asks for the level 11 total, while level 60 asks for the level 60 total again, so at
		// the cap the result is zero or negative.
		int next_level = Mathf.Min( level + 1, (int)rarity_data.levelcap );
		// user_hero_id is a long, so this selects the overload that looks the hero up in
		// UserDataManager.Heroes, and the hero must be registered there.
		int req_exp = GetLevelRequireTotalExp( user_hero.user_hero_id, next_level );

		// The table stores cumulative exp, so the current exp is subtracted. When no level row
		// exists, the total is 0 and the result is -exp.
		int result = (int)req_exp - user_hero.exp;
		return result;
	}

	/// <summary>
	/// 必要なEXPの算出
	/// 次のレベルに上がるために必要なEXPを算出し返す
	/// </summary>
	public static int GetNextLevelRequierExp( int hero_id, int level, int rarity, int now_exp )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];

		// Same clamp as the overload above, but the rarity, level and current exp come from the
		// caller instead of a stored hero.
		int next_level = Mathf.Min( level + 1,(int)rarity_data.levelcap );
		int req_exp = GetLevelRequireTotalExp( hero_id, next_level );

		int result = req_exp - now_exp;
		return result;
	}

	/// <summary>
	/// HPの算出(指定のレアリティ時の最小値)
	/// </summary>
	public static int GetMinHP( int hero_id, int rarity )
	{
		// Level 1 with no evolution and no job change gives the lowest value the formula yields
		// for this rarity.
		return GetHP( hero_id, rarity, 1, 0, 0 );
	}

	/// <summary>
	/// HPの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxHP( long user_hero_id )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		// Uses the stored hero's current rarity as the rarity that sets the level cap.
		return GetMaxHP( user_hero_id, user_hero.rarity );
	}

	/// <summary>
	/// HPの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxHP( long user_hero_id, int rarity )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		// The rarity argument only selects the level cap. The HP itself comes from GetHP(long,
		// int), which uses the stored hero's own rarity, evolution count and job level.
		return GetHP( user_hero_id, rarity_data.levelcap );
	}

	/// <summary>
	/// HPの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxHP( int hero_id, int rarity, int jobchange_level )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rarity - hero_data.init_rarity;

		return GetHP( hero_id, rarity, rarity_data.levelcap, evo, jobchange_level );
	}

	public static int GetMaxHpAtRareMax( int hero_id )
	{
		/// 最大レア最大レベル時のHPはよく使われるため短く関数を切った
		int rare_max = 6;

		// Rarity 6 is used as the top rarity. The evolution count is derived from it (init 4 gives
		// evo 2), and the job change level is fixed at 0.
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rare_max ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rare_max - hero_data.init_rarity;
		
		return GetHP( hero_id, rare_max, rarity_data.levelcap, evo, 0 );
	}

	/// <summary>
	/// HPの算出(指定のレベル時のHP)
	/// </summary>
	public static int GetHP( long user_hero_id, int level )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		// Only the level comes from the caller; rarity, evolution count and job level come from
		// the stored hero.
		return GetHP( user_hero.hero_id, user_hero.rarity, level, user_hero.evolve_count, user_hero.job_level );
	}

	/// <summary>
	/// ATKの算出
	/// </summary>
	public static int GetMinATK( int hero_id, int rarity )
	{
		// Level 1 with no evolution and no job change gives the lowest ATK the formula yields for
		// this rarity.
		return GetATK( hero_id, rarity, 1, 0, 0 );
	}

	/// <summary>
	/// ATKの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxATK( long user_hero_id )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		return GetMaxATK( user_hero_id, user_hero.rarity );
	}

	/// <summary>
	/// ATKの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxATK( long user_hero_id, int rarity )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		// As with GetMaxHP, the rarity only picks the level cap, and GetATK(long, int) supplies
		// the stored hero's rarity, evolution count and job level.
		return GetATK( user_hero_id, rarity_data.levelcap );
	}

	/// <summary>
	/// ATKの算出(指定のレアリティ時の最大値)
	/// </summary>
	public static int GetMaxATK( int hero_id, int rarity, int jobchange_level )
	{
		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rarity ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rarity - hero_data.init_rarity;

		return GetATK( hero_id, rarity, rarity_data.levelcap, evo, jobchange_level );
	}

	public static int GetMaxAtkAtRareMax( int hero_id )
	{
		/// 最大レア最大レベル時のATKはよく使われるため短く関数を切った
		int rare_max = 6;

		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rare_max ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rare_max - hero_data.init_rarity;

		// Uses the same fixed top rarity and derived evolution count as GetMaxHpAtRareMax, with
		// the job change level at 0.
		return GetATK( hero_id, rare_max, rarity_data.levelcap, evo, 0 );
	}

	/// <summary>
	/// ATKの算出(指定のレベル時のATK)
	/// </summary>
	public static int GetATK( long user_hero_id, int level )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		// Only the level comes from the caller; the other inputs come from the stored hero.
		return GetATK( user_hero.hero_id, user_hero.rarity, level, user_hero.evolve_count, user_hero.job_level );
	}

	/// <summary>
	/// 戦艦技の算出
	/// 参照レア度時の戦艦技
	/// </summary>
	public static int GetMaxCannonSkillAtRareMax( int hero_id )
	{
		/// 最大レア時の戦艦技はよく使われるため関数を切った
		int rare_max = 6;

		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rare_max ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rare_max - hero_data.init_rarity;
		
		// The cannon method takes level before rarity, so the level cap is passed second and
		// rare_max third.
		return GetHeroCannonSkillValue( hero_id, rarity_data.levelcap, rare_max, evo, 0 );
	}

	/// <summary>
	/// 戦艦技（次弾）の算出
	/// 参照レア度時の戦艦技（次弾）
	/// </summary>
	public static int GetMaxCannonIntervalAtRareMax( int hero_id )
	{
		/// 最大レア時の戦艦技（次弾）はよく使われるため関数を切った
		int rare_max = 6;

		SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[ rare_max ];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// 初期のレアリティ == 進化すること前提なのでこのような数式で算出する
		int evo = rare_max - hero_data.init_rarity;
		
		// Same argument order as GetMaxCannonSkillAtRareMax: level cap, then rarity, then the
		// derived evolution count.
		return GetHeroCannonIntervalValue( hero_id, rarity_data.levelcap, rare_max, evo, 0 );
	}

	/// <summary>
	/// レベルアップに必要な経験値の取得
	/// </summary>
	public static int GetLevelRequireTotalExp( long user_hero_id, int level )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		return GetLevelRequireTotalExp( user_hero.hero_id, level );
	}

	/// <summary>
	/// レベルアップに必要な経験値の取得
	/// </summary>
	public static int GetLevelRequireTotalExp( int hero_id, int level )
	{
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// The exp curve is chosen by the hero's growth_type, so heroes sharing a growth type share
		// requirements; a missing row returns 0.
		SvHeroLevelData hero_level_data = BaseDataManager.GetHeroLevelData( hero_data.growth_type, level );
		if( hero_level_data == null )
		{
			return 0;
		}

		return hero_level_data.req_exp;
	}

	/// <summary>
	/// クルー格納数の取得
	/// </summary>
	public static int GetCrewCapacity( long user_hero_id )
	{
		SvUserHeroData user_hero = UserDataManager.Heroes[ user_hero_id ];

		// Capacity is the stored slot_num, which Convert2UserData fills from its slot argument.
		return user_hero.slot_num;
	}

	/// <summary>
	/// クルー格納数の取得
	/// </summary>
	public static int GetCrewNum( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		// The crew count is the length of crew_list for the soldier team keyed by the same user
		// hero id.
		return soldier_team.crew_list.Length;
	}

	/// <summary>
	/// 戦艦技の算出 - 船員ボーナス反映値
	/// </summary>
	public static int GetHeroCannonSkillCalcCrewSpecialist( long user_hero_id )
	{
		int cs_rate = 0;
		// Only the CANNON_SKILL_UP rate is used; it is the percentage summed over every crew skill
		// with that effect.
		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );

		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.CANNON_SKILL_UP ) )
		{
			cs_rate = bonus_dictinary[ (int)CrewSkillEffectID.CANNON_SKILL_UP ];
		}

		int cs_val = UserDataManager.Heroes[ user_hero_id ].cannon_skill;
		// A negative value is returned unchanged without the bonus; the text helpers show the
		// "none" label for negative values.
		if( cs_val < 0 ) { return cs_val; }

		// Example: cs_val 205 and rate 10 give floor(20.5) = 20, so the method returns 225.
		return ( cs_val + Mathf.FloorToInt( (float)cs_val * (float)cs_rate * 0.01f ) );
	}

	/// <summary>
	/// 戦艦技（次弾）の算出 - 船員ボーナス反映値
	/// </summary>
	public static int GetHeroCannonIntervalCalcCrewSpecialist( long user_hero_id )
	{
		int cs_rate = 0;
		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );

		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.CANNON_INTERVAL_UP ) )
		{
			cs_rate = bonus_dictinary[ (int)CrewSkillEffectID.CANNON_INTERVAL_UP ];
		}

		// Same steps as the cannon skill version, using the CANNON_INTERVAL_UP rate and the stored
		// cannon_interval.
		int ci_val = UserDataManager.Heroes[ user_hero_id ].cannon_interval;
		if( ci_val < 0 ) { return ci_val; }

		return ( ci_val + Mathf.FloorToInt( (float)ci_val * (float)cs_rate * 0.01f ) );
	}

	/// <summary>
	/// 戦艦技表記文字列の取得
	/// </summary>
	public static string GetHeroCannonSkillText( int cannon_skill_val, int crew_skill_val = 0 )
	{
		// The localized base format receives the value text. A negative value shows
		// HERO_INFO_CANNON_NONE only when the crew value is 0; otherwise the slot is left empty.
		string base_text = Localization.Get( "HERO_INFO_CANNON_SKILL" );
		string cannon_skill_text = string.Empty;
		if( cannon_skill_val < 0 )
		{
			if( crew_skill_val == 0 )
			{
				// 船員効果値が000の場合は「---」
				cannon_skill_text = Localization.Get( "HERO_INFO_CANNON_NONE" );
			}
		}
		else
		{
			cannon_skill_text = cannon_skill_val.ToString();
		}

		// 船員効果表記
		string buff_text_base = Localization.Get( "HERO_INFO_BONUS_VALUE" );
		// The bonus suffix is appended only when the crew value is positive, so 0 or a negative
		// value adds nothing.
		string buff_text = ( crew_skill_val <= 0 ) ? string.Empty : string.Format( buff_text_base, crew_skill_val );
		return string.Format( base_text, cannon_skill_text ) + buff_text;
	}

	/// <summary>
	/// 戦艦技（次弾）表記文字列の取得
	/// </summary>
	public static string GetHeroCannonIntervalText( int cannon_interval, int crew_interval_val = 0 )
	{
		// Same layout rules as GetHeroCannonSkillText, applied to the interval value and the
		// interval base format.
		string base_text = Localization.Get( "HERO_INFO_CANNON_INTERVAL" );
		string cannon_interval_text = string.Empty;
		if( cannon_interval < 0 )
		{
			if( crew_interval_val == 0 )
			{
				// 船員効果値が000の場合は「---」
				cannon_interval_text = Localization.Get( "HERO_INFO_CANNON_NONE" );
			}
		}
		else
		{
			cannon_interval_text = cannon_interval.ToString();
		}

		// 船員効果表記
		string buff_text_base = Localization.Get( "HERO_INFO_BONUS_VALUE" );
		string buff_text = ( crew_interval_val <= 0 ) ? string.Empty : string.Format( buff_text_base, crew_interval_val );
		return string.Format( base_text, cannon_interval_text ) + buff_text;
	}

	/// <summary>
	/// 英雄の攻撃力表記文字列の取得
	/// </summary>
	public static string GetHeroAtkText( int atk )
	{
		// Each status text passes the number into the {0} slot of its localized format.
		return string.Format( Localization.Get( "HERO_STATUS_ATK" ), atk );
	}
	
	/// <summary>
	/// 英雄のHP表記文字列の取得
	/// </summary>
	public static string GetHeroHpText( int hp )
	{
		return string.Format( Localization.Get( "HERO_STATUS_HP" ), hp );
	}

	/// <summary>
	/// 英雄のレベル表記文字列の取得
	/// </summary>
	public static string GetHeroLvText( int level )
	{
		return string.Format( Localization.Get( "HERO_STATUS_LV" ), level );
	}

	/// <summary>
	/// 英雄の船種名の取得
	/// </summary>
	public static string GetUnitTypeName( int hero_id, int job_level )
	{
		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>( hero_id );
		SvUnitTypeData unit_type_data = BaseDataManager.GetBaseData().unitTypeList[ hero_data.unit_type_id ];
		// Job level NONE returns the base name; any other level reads job_change_names[job_level -
		// 1].
		if( job_level == (int)JobChangeLevel.NONE )
		{
			return unit_type_data.name;
		}

		// 配列外参照になった時用
		if( job_level <= unit_type_data.job_change_names.Length )
		{
			return unit_type_data.job_change_names[ job_level - 1 ];
		}

		return unit_type_data.name;
	}

	/// <summary>
	/// 英雄の船種説明の取得
	/// </summary>
	public static string GetUnitTypeDescription( int hero_id, int job_level )
	{
		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>( hero_id );
		SvUnitTypeData unit_type_data = BaseDataManager.GetBaseData().unitTypeList[ hero_data.unit_type_id ];

		// 澪だけ号令砲撃手アイコンが変わるためここで切り替え
		ClUnitTypeData cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData>( unit_type_data.id );
		SvHeroData hero_sv_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		// A red hero whose client unit type is CANNONEER takes its description from the unit type
		// entry with key 122 instead of its own.
		if( ( cl_unit_type_data != null ) && ( cl_unit_type_data.unit_type == UNIT_TYPE.CANNONEER ) && ( hero_sv_data.color == (int)ColorTypeDef.RED ) )
		{
			unit_type_data = BaseDataManager.GetBaseData().unitTypeList[ 122 ];
		}
		
		if( job_level == (int)JobChangeLevel.NONE )
		{
			return unit_type_data.desc;
		}

		// 配列外参照になった時用
		if( job_level <= unit_type_data.job_change_names.Length )
		{
			return unit_type_data.job_change_desc[ job_level - 1 ];
		}

		return unit_type_data.desc;
	}

	/// <summary>
	/// 英雄のHPのパッシブ効果総計の取得
	/// </summary>
	public static int GetCrewBonusHP( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		int hp = 0;
		// A flat sum of each crew member's hp; an empty crew list gives 0.
		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			hp += crew.hp;
		}

		return hp;
	}

	/// <summary>
	/// 英雄のHP船員ボーナスの取得
	/// </summary>
	public static int GetCrewSpecialistHP( long user_hero_id )
	{
		int rate = 0;

		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );
		// The HP_UP percentage summed over all crew skills; it is 0 when no crew skill has that
		// effect.
		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.HP_UP ) )
		{
			rate = bonus_dictinary[ (int)CrewSkillEffectID.HP_UP ];
		}

		return rate;
	}

	/// <summary>
	/// 英雄の船員ボーナス反映値(HP)の取得
	/// </summary>
	public static int GetIncrementHpCalculatedCrew( long user_hero_id )
	{
		// Returns only the increase, not the total: floor(hp * rate / 100) plus the flat crew sum.
		// Example: hp 1005, rate 10 and crew hp of 30 and 20 give 100 + 50 = 150. An unknown hero
		// gives 0.
		if( UserDataManager.Heroes.ContainsKey( user_hero_id) )
		{
			int value = UserDataManager.Heroes[ user_hero_id ].hp;

			int cs_rate = GetCrewSpecialistHP( user_hero_id );
			int cs_val = Mathf.FloorToInt( (float)value * (float)cs_rate * 0.01f );

			int cb_val = GetCrewBonusHP( user_hero_id );

			return cs_val + cb_val;
		}
		return 0;
	}

	/// <summary>
	/// 英雄のATKのパッシブ効果総計の取得
	/// </summary>
	public static int GetCrewBonusATK( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		int atk = 0;
		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			// A flat sum of each crew member's atk.
			atk += crew.atk;
		}

		return atk;
	}

	/// <summary>
	/// 英雄のATK船員ボーナスの取得
	/// </summary>
	public static int GetCrewSpecialistATK( long user_hero_id )
	{
		int rate = 0;

		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );
		// The ATTACK_UP percentage summed over all crew skills, or 0 when no crew skill has that
		// effect.
		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.ATTACK_UP ) )
		{
			rate = bonus_dictinary[ (int)CrewSkillEffectID.ATTACK_UP ];
		}

		return rate;
	}

	/// <summary>
	/// 英雄の船員ボーナス反映値(ATK)の取得
	/// </summary>
	public static int GetIncrementATKCalculatedCrew( long user_hero_id )
	{
		// Same shape as the HP version: the percentage part of the stored atk plus the flat crew
		// atk sum, or 0 for an unknown hero.
		if( UserDataManager.Heroes.ContainsKey( user_hero_id) )
		{
			int value = UserDataManager.Heroes[ user_hero_id ].atk;

			int cs_rate = GetCrewSpecialistATK( user_hero_id );
			int cs_val = Mathf.FloorToInt( (float)value * (float)cs_rate * 0.01f );

			int cb_val = GetCrewBonusATK( user_hero_id );

			return cs_val + cb_val;
		}
		return 0;
	}

	/// <summary>
	/// 英雄の戦艦技のパッシブ効果総計の取得
	/// </summary>
	public static int GetCrewBonusCannonSkill( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		int cannon_skill = 0;
		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			// A flat sum of each crew member's cannon_skill.
			cannon_skill += crew.cannon_skill;
		}

		return cannon_skill;
	}

	/// <summary>
	/// 英雄の戦艦技船員ボーナスの取得
	/// </summary>
	public static int GetCrewSpecialistCannonSkill( long user_hero_id )
	{
		int rate = 0;

		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );
		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.CANNON_SKILL_UP ) )
		{
			rate = bonus_dictinary[ (int)CrewSkillEffectID.CANNON_SKILL_UP ];
		}

		return rate;
	}

	/// <summary>
	/// 英雄の船員ボーナス反映値(戦艦技)の取得
	/// </summary>
	public static int GetIncrementCannonSkillCalculatedCrew( long user_hero_id )
	{
		if( UserDataManager.Heroes.ContainsKey( user_hero_id) )
		{
			int value = UserDataManager.Heroes[ user_hero_id ].cannon_skill;
			
			// A negative cannon skill is returned as is, skipping both the percentage and the flat
			// crew bonus.
			if( value < 0 ) { return value; }
			int cs_rate = GetCrewSpecialistCannonSkill( user_hero_id );
			int cs_val = Mathf.FloorToInt( (float)value * (float)cs_rate * 0.01f );
			
			int cb_val = GetCrewBonusCannonSkill( user_hero_id );
			
			return cs_val + cb_val;
		}
		return 0;
	}

	/// <summary>
	/// 英雄の戦艦技(次弾)のパッシブ効果総計の取得
	/// </summary>
	public static int GetCrewBonusCannonInterval( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		int cannon_interval = 0;
		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			// A flat sum of each crew member's cannon_interval.
			cannon_interval += crew.cannon_interval;
		}

		return cannon_interval;
	}

	/// <summary>
	/// 英雄の戦艦技(次弾)船員ボーナスの取得
	/// </summary>
	public static int GetCrewSpecialistCannonInterval( long user_hero_id )
	{
		int rate = 0;

		Dictionary<int, int> bonus_dictinary = GetCrewBonusDictinary( user_hero_id );
		if( bonus_dictinary.ContainsKey( (int)CrewSkillEffectID.CANNON_INTERVAL_UP ) )
		{
			rate = bonus_dictinary[ (int)CrewSkillEffectID.CANNON_INTERVAL_UP ];
		}

		return rate;
	}

	/// <summary>
	/// 英雄の船員ボーナス反映値(戦艦技(次弾))の取得
	/// </summary>
	public static int GetIncrementCanonIntervalCalculatedCrew( long user_hero_id )
	{
		if( UserDataManager.Heroes.ContainsKey( user_hero_id) )
		{
			int value = UserDataManager.Heroes[ user_hero_id ].cannon_interval;
			
			// A negative interval is passed through untouched, matching the handling in the cannon
			// skill version.
			if( value < 0 ) { return value; }
			int cs_rate = GetCrewSpecialistCannonInterval( user_hero_id );
			int cs_val = Mathf.FloorToInt( (float)value * (float)cs_rate * 0.01f );
			
			int cb_val = GetCrewBonusCannonInterval( user_hero_id );
			
			return cs_val + cb_val;
		}
		return 0;
	}

	/// <summary>
	/// 英雄のクルー所持スキルの取得
	/// </summary>
	public static List<int> GetCrewSkillList( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		List<int> list = new List<int>();

		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			// Yields the distinct non-zero skill ids across all crews in first-seen order. A skill
			// held by several crews appears once, and 0 marks an empty skill slot.
			if( !list.Contains( crew.skill1_id ) && ( crew.skill1_id != 0 ) ) { list.Add( crew.skill1_id ); }
			if( !list.Contains( crew.skill2_id ) && ( crew.skill2_id != 0 ) ) { list.Add( crew.skill2_id ); }
			if( !list.Contains( crew.skill3_id ) && ( crew.skill3_id != 0 ) ) { list.Add( crew.skill3_id ); }
		}
		return list;
	}

	/// <summary>
	/// 英雄のスキル所持スキルの取得
	/// </summary>
	public static List<ClHeroSkillData> GetHeroSkillList( int hero_id, bool awoken )
	{
		List<ClHeroSkillData> list = new List<ClHeroSkillData>();

		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>( hero_id );
		// A hero without client data yields an empty list rather than null.
		if( hero_data == null )
		{
			return list;
		}

		// スキルを１つも持たない英雄も存在する

		SvHeroData hero_sv_data = BaseDataManager.GetBaseData().heroList[ hero_data.key.id ];
		foreach( SkillOneData skill_data in hero_sv_data.skill_data )
		{
			// A skill_id of 0 marks an empty slot in the hero's skill data.
			if( skill_data.skill_id == 0 )
			{
				continue;
			}

			// Skills flagged as awaken-only are dropped unless the caller passes awoken as true.
			if( ( skill_data.awaken == (int)HeroSkillData.SkillAwakenFlg.ON ) && !awoken )
			{
				continue;
			}
			ClHeroSkillData skill_data_cl = DataTableManager.GetData<ClHeroSkillData>( skill_data.skill_id );

			// Skills with no client data entry are dropped from the list without any error.
			if( skill_data_cl != null )
			{
				list.Add( skill_data_cl );
			}
		}

		return list;
	}

	/// <summary>
	/// 英雄のクルー所持スキル名の取得
	/// </summary>
	public static List<string> GetCrewSkillNameList( long user_hero_id )
	{
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];

		Dictionary<int, int> list = new Dictionary<int, int>();

		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			// Groups by skill id with summed effect params. Example: two crews that both hold
			// skill 7, each with effect_param 5, produce a single name built from skill 7 and the
			// value 10.
			if( crew.skill1_id > 0 ) { AddSkills( ref list, crew.skill1_id ); }
			if( crew.skill2_id > 0 ) { AddSkills( ref list, crew.skill2_id ); }
			if( crew.skill3_id > 0 ) { AddSkills( ref list, crew.skill3_id ); }
		}
		
		List<string> crew_name_list = new List<string>();
		foreach( int skill_id in ( list.Keys ) )
		{
			crew_name_list.Add( CrewUtil.GetCrewSkillName( skill_id, list[ skill_id ] ) );
		}

		return crew_name_list;
	}

	/// <summary>
	/// Adds the skill's effect_param under its skill id, creating the entry the first time the id
	/// is seen; ids of zero or below are ignored.
	/// </summary>
	private static void AddSkills( ref Dictionary<int, int> dic, int skill_id )
	{
		if( skill_id > 0 )
		{
			SvCrewSkillData skill_data = BaseDataManager.GetCrewSkillData( skill_id );
			if( dic.ContainsKey( skill_id ) )
			{
				dic[ skill_id ] += skill_data.effect_param;
			}
			else
			{
				dic.Add( skill_id, skill_data.effect_param );
			}
		}
	}

	/// <summary>
	/// 英雄のクルーボーナスディクショナリの取得
	/// </summary>
	public static Dictionary<int, int> GetCrewBonusDictinary( long user_hero_id )
	{
		// Keyed by effect id, so different skills with the same effect stack. Example: one skill
		// giving HP_UP 5 and another giving HP_UP 3 store HP_UP as 8. The specialist and crew
		// bonus methods each read one key from this dictionary.
		SvSoldierTeamObj soldier_team = UserDataManager.Soldiers[ user_hero_id ];
		Dictionary<int, int> bonus_dictinary = new Dictionary<int, int>();

		foreach( SvUserCrewData crew in soldier_team.crew_list )
		{
			AddSkillEffect( ref bonus_dictinary, crew.skill1_id );
			AddSkillEffect( ref bonus_dictinary, crew.skill2_id );
			AddSkillEffect( ref bonus_dictinary, crew.skill3_id );
		}

		return bonus_dictinary;
	}

	/// <summary>
	/// Adds the skill's effect_param under its effect id rather than its skill id; ids of zero or
	/// below are ignored.
	/// </summary>
	private static void AddSkillEffect( ref Dictionary<int, int> dic, int skill_id )
	{
		if( skill_id > 0 )
		{
			SvCrewSkillData skill_data = BaseDataManager.GetCrewSkillData( skill_id );
			if( dic.ContainsKey( skill_data.effect_id ) )
			{
				dic[ skill_data.effect_id ] += skill_data.effect_param;
			}
			else
			{
				dic.Add( skill_data.effect_id, skill_data.effect_param );
			}
		}
	}

	/// <summary>
	/// クルーボーナスの説明文の取得
	/// </summary>
	public static string GetCrewBonusStr( int skill_effect_id, int value )
	{
		string base_text = string.Empty;
		switch (skill_effect_id)
		{
			// NONE returns an empty string. Any effect id not listed leaves base_text empty, so
			// the final Format call also returns an empty string.
			case (int)CrewSkillEffectID.NONE: return string.Empty;
			case (int)CrewSkillEffectID.HP_UP:							base_text = Localization.Get( "CREW_SET_HP_UP" );							break;
			case (int)CrewSkillEffectID.ATTACK_UP:						base_text = Localization.Get( "CREW_SET_ATK_UP" );							break;
			case (int)CrewSkillEffectID.CANNON_SKILL_UP:				base_text = Localization.Get( "CREW_SET_CANNON_SKILL_UP" );					break;
			case (int)CrewSkillEffectID.CANNON_INTERVAL_UP:				base_text = Localization.Get( "CREW_SET_CANNON_INTERVAL_UP" );				break;
			case (int)CrewSkillEffectID.SHIP_ATTACK_UP:					base_text = Localization.Get( "CREW_SET_SHIP_ATTACK_UP" );					break;
			case (int)CrewSkillEffectID.SOLDIER_ATTACK_UP:				base_text = Localization.Get( "CREW_SET_SOLDIER_ATTACK_UP" );				break;
			case (int)CrewSkillEffectID.MONSTER_ATTACK_UP:				base_text = Localization.Get( "CREW_SET_MONSTER_ATTACK_UP" );				break;
			case (int)CrewSkillEffectID.SHIP_DEFENSE_UP:				base_text = Localization.Get( "CREW_SET_SHIP_DEFENSE_UP" );					break;
			case (int)CrewSkillEffectID.SOLDIER_DEFENSE_UP:				base_text = Localization.Get( "CREW_SET_SOLDIER_DEFENSE_UP" );				break;
			case (int)CrewSkillEffectID.MONSTER_DEFENSE_UP:				base_text = Localization.Get( "CREW_SET_MONSTER_DEFENSE_UP" );				break;
			case (int)CrewSkillEffectID.SKILL_INTERVAL_UP:				base_text = Localization.Get( "CREW_SET_SKILL_INTERVAL_UP" );				break;
			case (int)CrewSkillEffectID.MOVE_SPEED_UP :					base_text = Localization.Get( "CREW_SET_MOVE_SPEED_UP" );					break;
			case (int)CrewSkillEffectID.SWIM_SPEED_UP:					base_text = Localization.Get( "CREW_SET_SWIM_SPEED_UP" );					break;
			case (int)CrewSkillEffectID.CRITICAL_RATE_UP:				base_text = Localization.Get( "CREW_SET_CRITICAL_UP" );						break;
			case (int)CrewSkillEffectID.EXP_UP:							base_text = Localization.Get( "CREW_SET_EXP_UP" );							break;
			case (int)CrewSkillEffectID.RESIST_PARALYSIS_UP:			base_text = Localization.Get( "CREW_SET_PARALYSIS_RESIST" );				break;
			case (int)CrewSkillEffectID.RESIST_POISON_UP:				base_text = Localization.Get( "CREW_SET_POISON_RESIST" );					break;
			case (int)CrewSkillEffectID.RESIST_DEBUFF_UP:				base_text = Localization.Get( "CREW_SET_DEBUFF_RESIST" );					break;
			case (int)CrewSkillEffectID.AFTERSHOCK_HEAL_UP:				base_text = Localization.Get( "CREW_SET_CHAIN_HEAL" );						break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_HERO_IGNORE:			base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_HERO_IGNORE" );			break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_HERO_TO_HERO_IGNORE:	base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_HERO_HERO_IGNORE" );		break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_HERO_TO_SHIP_IGNORE:	base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_HERO_SHIP_IGNORE" );		break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_SHIP_IGNORE:			base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_SHIP_IGNORE" );			break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_SHIP_TO_HERO_IGNORE:	base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_SHIP_HERO_IGNORE" );		break;
			case (int)CrewSkillEffectID.DAMAGE_CUT_SHIP_TO_SHIP_IGNORE:	base_text = Localization.Get( "CREW_SET_DAMAGE_CUT_SHIP_SHIP_IGNORE" );		break;
		}
		// The value fills the {0} slot of the chosen localized format.
		return string.Format( base_text, value );
	}

	/// <summary>
	/// ヒーロー音声の再生
	/// </summary>
	/// <returns>再生した場合はtrue</returns>
	public static bool PlayHeroVoice( int hero_id, HERO_VOICE_ID voice_id )
	{
		// Returns false without playing anything when the voice id is NONE, the hero id is 0, or
		// the hero or character data is missing.
		if( voice_id == HERO_VOICE_ID.NONE )
		{
			return false;
		}

		if( hero_id == 0 )
		{
			return false;
		}

		// ヒーローデータの取得
		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>( hero_id );
		if( hero_data == null )
		{
			return false;
		}

		// キャラデータの取得
		CharacterData chara_data = DataTableManager.GetData<CharacterData>( hero_data.character_id );
		if( chara_data == null )
		{
			return false;
		}

		// ボイスの再生
		return PlayCharacterVoice( chara_data, voice_id );
	}

	/// <summary>
	/// キャラボイスの再生
	/// </summary>
	/// <returns>再生した場合はtrue</returns>
	public static bool PlayCharacterVoice( CharacterData chara_data, HERO_VOICE_ID voice_id )
	{
		// ボイス再生
		if( chara_data.id_voice_set == -1 )
		{
			return false;
		}

		// A voice set of -1 means the character has no voices. The voice row is keyed by voice set
		// and voice id, and true means SeManager.PlaySE was called.
		VoiceData voice_data = DataTableManager.GetData<VoiceData>( chara_data.id_voice_set, (int)voice_id );
		if( voice_data == null )
		{
			return false;
		}

		SeManager.PlaySE( voice_data.sound_name );
		return true;
	}

	/// <summary>
	/// ヒーローの売却額を取得
	/// </summary>
	public static int GetSellPrice( long user_hero_id )
	{
		int price = 0;

		if ( UserDataManager.Heroes.ContainsKey( user_hero_id ) )
		{
			SvUserHeroData userHero = UserDataManager.Heroes[ user_hero_id ];

			// The price depends only on rarity, through the selling table; an unknown user hero id
			// returns 0.
			SvUnitSellingData unitSelling = BaseDataManager.GetSvUnitSellingData( userHero.rarity );

			price = unitSelling.hero_price;
		}

		return price;
	}

	/// <summary>
	/// ヒーローがレアリティ最大値高位帯に入っているか
	/// </summary>
	public static bool IsHighRarity( int rarity )
	{
		// The HighRarityDef.HERO threshold is inclusive.
		return rarity >= (int)HighRarityDef.HERO;
	}

	/// <summary>
	/// 英雄が新英雄かのフラグ
	/// </summary>
	public static bool IsNew( int hero_id )
	{
		// A hero counts as new for as long as the player has no unlock record for it.
		if ( UserDataManager.GetUnlockData( (int)DataCategoryID.HERO, hero_id ) == null )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 英雄の船種アイコン名取得
	/// </summary>
	public static string GetHeroTypeIconName(int hero_id, bool awoken, int job_level)
	{
		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>(hero_id);
		SvHeroData svhero_data = BaseDataManager.GetBaseData().heroList[hero_id];
		
		ClUnitTypeData unit = DataTableManager.GetData<ClUnitTypeData>(hero_data.unit_type_id);
		
		// アイコン名
		string icon_name = unit.icon_name;

		// The icon name is the unit type's icon_name plus a color suffix ("_b", "_g", "_r" or
		// "_w"; any other color adds none).
		switch ((ColorTypeDef)svhero_data.color)
		{
			case ColorTypeDef.BLUE: icon_name += "_b"; break;
			case ColorTypeDef.GREEN: icon_name += "_g"; break;
			case ColorTypeDef.RED: icon_name += "_r"; break;
			case ColorTypeDef.WHITE: icon_name += "_w"; break;
		}

		if( awoken ) { icon_name += "_s"; }

		// ジョブチェンジカラー評価
		if( awoken && IsJobChanged( job_level ) ) { icon_name += "2"; }

		return icon_name;
	}
	
	/// <summary>
	/// 英雄のアイコンフレーム名の取得
	/// </summary>
	public static string GetHeroIconFrameName( int hero_id, bool awoken )
	{
		// カラータイプデータより船種アイコン名を取得する
		SvHeroData hero_sv_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		ColorTypeData color_data = DataTableManager.GetData<ColorTypeData>( hero_sv_data.color );
		string icon_frame_name = color_data.hero_icon_frame_name;
		// An awakened hero gets the "_s" frame variant of its color's frame name.
		if( awoken ) { icon_frame_name += "_s"; }
		return icon_frame_name;
	}

	/// <summary>
	/// ミニ英雄カードのアイコンフレーム名の取得
	/// </summary>
	public static string GetHeroIconShipFrameName( int hero_id )
	{
		// カラータイプデータより船種アイコン名を取得する
		SvHeroData hero_sv_data = BaseDataManager.GetBaseData().heroList[ hero_id ];
		ColorTypeData color_data = DataTableManager.GetData<ColorTypeData>( hero_sv_data.color );
		// The ship frame depends only on color and has no awakened variant.
		string icon_frame_name = color_data.ship_icon_frame_name;
		return icon_frame_name;
	}

	/// <summary>
	/// ジョブチェンジレベルの文字列の取得
	/// </summary>
	public static string GetHeroJobLevelStr( int job_level )
	{
		// Returns empty once the job level reaches the high-grade level and also for 0 or below;
		// only the levels in between get the localized level label.
		if( IsJobChanged( job_level ) )
		{
			return string.Empty;
		}

		if ( job_level > 0 )
		{
			string lv_mode_text = Localization.Get( "HERO_ICON_JOB_CHANGE_LEVEL" );
			return string.Format( lv_mode_text, job_level );
		}

		return string.Empty;
	}

	/// <summary>
	/// Reports whether the user hero sits in any deck of group g_type other than the one at
	/// current_index. A missing group or a null deck counts as not set, and deck entries store the
	/// user hero id in hero_id.
	/// </summary>
	public static bool IsSetAnotherDeck(int g_type, int current_index, long user_hero_id)
	{
		if (UserDataManager.DeckList.ContainsKey(g_type) == false) { return false; }

		for (int i = 0; i < UserDataManager.DeckList[g_type].Count; ++i)
		{
			if (i == current_index) { continue; }
			if (UserDataManager.DeckList[g_type][i].deck == null) { continue; }
			foreach (SvSortieShipData data in UserDataManager.DeckList[g_type][i].deck)
			{
				if (data.hero_id == user_hero_id) { return true; }
			}
		}
		return false;
	}

	/// <summary>
	/// Same search as IsSetAnotherDeck but without skipping any index.
	/// </summary>
	public static bool IsSetDeck(int g_type, long user_hero_id)
	{
		if (UserDataManager.DeckList.ContainsKey(g_type) == false) { return false; }

		for (int i = 0; i < UserDataManager.DeckList[g_type].Count; ++i)
		{
			if (UserDataManager.DeckList[g_type][i].deck == null) { continue; }
			foreach (SvSortieShipData data in UserDataManager.DeckList[g_type][i].deck)
			{
				if (data.hero_id == user_hero_id) { return true; }
			}
		}
		return false;
	}

	public static bool IsSetDeck(long user_hero_id, SvDeckData deck_data)
	{
		// Unlike the group-based overloads, this one has no null check, so deck_data.deck must be
		// non-null.
		foreach (SvSortieShipData data in deck_data.deck)
		{
			if (data.hero_id == user_hero_id) { return true; }
		}
		return false;
	}

	/// <summary>
	/// ジョブチェンジレベルがハイレア開放レベルに達しているか判定します
	/// </summary>
	public static bool IsJobChanged( int job_level )
	{
		// The threshold comes from define data and is inclusive.
		return job_level >= (int)BaseDataManager.GetDefineData(DefineDataType.JOB_CHANGE_HIGH_GRADE_LEVEL);
	}


	/// <summary>
	/// 旗艦ヒーロー情報の取得
	/// </summary>
	public static SvUserHeroData GetLeaderHeroData()
	{
		// Returns the first hero with the leader flag in the enumeration order of Heroes, or null
		// when none has it.
		foreach (SvUserHeroData data in UserDataManager.Heroes.Values)
		{
			if (data.is_leader == (int)LEADER_FLG.ON)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// 旗艦ヒーローのIDを取得
	/// </summary>
	/// <returns>ヒーローデータに登録されているユーザーヒーローIDを取得する。</returns>
	public static long GetLeaderHeroID()
	{
		foreach (SvUserHeroData data in UserDataManager.Heroes.Values)
		{
			if (data.is_leader == (int)LEADER_FLG.ON)
			{
				return data.user_hero_id;
			}
		}
		// -1 marks that no hero has the leader flag.
		return -1;
	}

	/// <summary>
	/// イベントのレアリティUP値を取得します
	/// </summary>
	public static int GetEventSpecialPoint( int hero_id )
	{
		int val = 0;

		// ヒーローデータの取得
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[ hero_id ];

		// イベント期間情報
		if( IsEventBeforeEnd( hero_data.sp_event_id ) )
		{
			val = hero_data.sp_add;
		}

		return val;
	}


	/// <summary>
	/// イベントの獲得経験値倍率を取得します
	/// </summary>
	public static float GetEventSpecialExp(int hero_id)
	{
		float val = 1.0f;

		// ヒーローデータの取得
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[hero_id];

		// イベント期間情報
		if (IsEventBeforeEnd(hero_data.sp_event_id))
		{
			val = hero_data.sp_exp_rate;
		}

		return val;
	}


	/// <summary>
	/// イベントの開催期間の範囲内に入っているか判定
	/// </summary>
	private static bool IsEventInSession(int event_id)
	{
		if (event_id != 0)
		{
			if (BaseDataManager.GetBaseData().eventList.ContainsKey(event_id))
			{
				SvEventData event_data = BaseDataManager.GetBaseData().eventList[event_id];

				if (event_data != null)
				{
					DateTime st = TimeUtil.GetDateTime(event_data.term_start, true);
					DateTime et = TimeUtil.GetDateTime(event_data.term_end, true);

					// 開催期間内かの確認
					if (TimeUtil.Now >= st && TimeUtil.Now <= et)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// イベント期間終了前か判定
	/// </summary>
	private static bool IsEventBeforeEnd( int event_id )
	{
		// Event id 0, an unknown id or a null entry gives false; otherwise the result is true
		// strictly before term_end.
		if( event_id != 0 )
		{
			if( BaseDataManager.GetBaseData().eventList.ContainsKey( event_id ) )
			{
				SvEventData event_data = BaseDataManager.GetBaseData().eventList[ event_id ];

				if( event_data != null )
				{
					DateTime et = TimeUtil.GetDateTime( event_data.term_end, true );

					// 終了前かの確認
					if( TimeUtil.Now < et )
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// 貸与中ヒーローかどうか
	/// </summary>
	public static bool IsRental( long user_hero_id )
	{
		// Each overload narrows the input: user hero id, then stored hero, then rental record,
		// then state. A missing or null link at any step gives false, and a hero is rented only
		// when the state is greater than NONE.
		return UserDataManager.Heroes.ContainsKey( user_hero_id ) ? IsRental( UserDataManager.Heroes[ user_hero_id ] ) : false;
	}
	public static bool IsRental( SvUserHeroData user_hero_data )
	{
		if( user_hero_data == null ){ return false; }
		return IsRental( user_hero_data.rental );
	}
	public static bool IsRental( SvUserRentalData rental_data )
	{
		if( rental_data == null ){ return false; }
		return IsRental( rental_data.rental_state );
	}
	public static bool IsRental( int rental_state )
	{
		return ( rental_state > (int)RENTAL_STATE.NONE );
	}

	/// <summary>
	/// 貸与中状態テキストを返す
	/// </summary>
	public static string GetRentedText( SvUserHeroData user_hero_data )
	{
		// A rented hero with a positive end time shows the localized text with that time's month
		// and day; a non-positive end time uses the plain rented label.
		if( IsRental( user_hero_data ) ){ return GetRentedText( user_hero_data.rental.end_time ); }
		return string.Empty;
	}
	public static string GetRentedText( SvUserRentalData rental_data )
	{
		if( IsRental( rental_data ) ){ return GetRentedText( rental_data.end_time ); }
		return string.Empty;
	}
	public static string GetRentedText( long end_time )
	{
		if( end_time > 0 )
		{
			DateTime du = TimeUtil.GetDateTime( end_time );
			return string.Format( Localization.Get( "RENTAL_RENTED_WITH_ENDTIME"), du.Month, du.Day ); // 貸与中（3/5）
		}
		return Localization.Get( "RENTAL_RENTED" ); // 貸与中
	}
	
	/// <summary>
	/// 貸与中ヒーローであっても船員組み込みが出来るか
	/// </summary>
	public static bool CanCrewSettingIfRental( long user_hero_id )
	{
		// An unknown hero gives false, a rented hero gives false, and every other stored hero
		// gives true.
		return UserDataManager.Heroes.ContainsKey( user_hero_id ) ? CanCrewSettingIfRental( UserDataManager.Heroes[ user_hero_id ] ) : false;
	}
	public static bool CanCrewSettingIfRental( SvUserHeroData user_hero_data )
	{
		if( IsRental( user_hero_data ) ){ return false; } // 貸与中かどうか
		return true;
	}

	/// <summary>
	/// 貸与中ヒーローが対象としている船員が帰還不能な状態かどうか
	/// </summary>
	public static bool IsFixedCrewIfRental( long user_hero_id, long user_crew_id )
	{
		// Ids missing from the player's data become null before delegating; the result follows
		// IsRental on the hero, so a missing hero gives false.
		SvUserHeroData user_hero_data = UserDataManager.Heroes.ContainsKey( user_hero_id ) ? UserDataManager.Heroes[ user_hero_id ] : null;
		SvUserCrewData user_crew_data = UserDataManager.Crews.ContainsKey( user_crew_id )	? UserDataManager.Crews[ user_crew_id ] : null;
		return IsFixedCrewIfRental( user_hero_data, user_crew_data );
	}
	public static bool IsFixedCrewIfRental( SvUserHeroData user_hero_data, SvUserCrewData user_crew_data )
	{
		return IsRental( user_hero_data );
	}
}
