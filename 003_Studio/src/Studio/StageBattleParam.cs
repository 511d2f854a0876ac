/*
 * Battle damage, defeat and range classifications as enums valued by declaration position. Each
 * MAX closes its list and equals the count of members before it.
 */
namespace Studio
{
	public enum DAMAGE_HIT
	{
		NORMAL,
		FORCE_HIT,
		FORCE_HIT_MUTEKI
	}

	public enum DAMAGE_LABEL_TYPE
	{
		NORMAL_ATTACK,
		NORMAL_DEFENSE,
		BIG_ATTACK,
		BIG_DEFENSE,
		SMALL_ATTACK,
		SMALL_DEFENSE,
		HEAL,
		/// <summary>
		/// MAX is 7 here, after seven label kinds.
		/// </summary>
		MAX
	}

	public enum DAMAGE_RATE_TYPE
	{
		SHIP,
		CHARA,
		MONSTER,
		MOTHER_CANNON,
		RAM,
		FLY_OBJECT,
		NOT_FLY_OBJECT,
		SHIP_MOTHER,
		SHIP_TRANS,
		SHIP_ARMOR,
		SHIP_FRIGATE,
		SWORD,
		GUNNER,
		GIANT,
		THIEF,
		FLY,
		CASTER,
		HEALER,
		KNIGHT,
		SHIELD,
		CANNONEER,
		SUPPORT,
		SKILL_DAMAGE,
		NOT_SKILL_DAMAGE,
		/// <summary>
		/// MAX is 24, counting SHIP through NOT_SKILL_DAMAGE.
		/// </summary>
		MAX
	}

	public enum DAMAGE_TYPE
	{
		PHYSICAL,
		KAIHUKU,
		GUIDE,
		DIRECT,
		PERCENT,
		PERCENT_ONLY,
		PERCENT_GUARD,
		PERCENT_STATUS_DAMAGE,
		PERCENT_ONLY_STATUS_DAMAGE,
		PERCENT_GUARD_STATUS_DAMAGE,
		HP_HIGH,
		HP_LOW,
		HP_MINUS_HIGH,
		HP_MINUS_LOW,
		MIKATA_HERO_COUNT_HIGH,
		MIKATA_HERO_COUNT_LOW,
		TEKI_HERO_COUNT_HIGH,
		TEKI_HERO_COUNT_LOW,
		MIKATA_SHIP_COUNT_HIGH,
		MIKATA_SHIP_COUNT_LOW,
		TEKI_SHIP_COUNT_HIGH,
		TEKI_SHIP_COUNT_LOW,
		STATUS_DAMAGE,
		/// <summary>
		/// MAX is 23, after PHYSICAL through STATUS_DAMAGE.
		/// </summary>
		MAX
	}

	public enum DEFEAT_ATK_TYPE
	{
		/// <summary>
		/// NONE is zero, so a default-initialized field of this type reads as NONE.
		/// </summary>
		NONE,
		NORMAL,
		SKILL,
		ALL
	}

	public enum DEFEAT_TGT_TYPE
	{
		NONE,
		SHIP_OBJ,
		SHIP,
		CHARA,
		MONSTER,
		MONSTER_OBJ_DESTROY,
		ALL
	}

	public enum DEF_RANGE_TYPE
	{
		MOVE_ALL_RANGE,
		TGT_DEAD_RETURN,
		MY_SHIP_ONLY,
		MAX
	}
}
