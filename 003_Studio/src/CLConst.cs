/// <summary>
/// Constants of the client master data (the Cl* tables): the "no id" value, flag values and the
/// values of the skill condition checks.
/// </summary>
public static class CLConst
{
	/// <summary>An id field that names no row (attack hits, skills, sub skills).</summary>
	public const int UID_NON = 0;

	/// <summary>ship_skill_attack_idx / psv_ship_weapon_idx that names no ship weapon.</summary>
	public const int SHIP_COMMON_SKILL_NON = -1;

	public const int SK_FLAG_OFF = 0;
	public const int SK_FLAG_ON = 1;

	/// <summary>ClHeroSkillData.awaken: usable before awakening, or only once awoken.</summary>
	public const int SKILL_AWAKEN_NORMAL = 0;
	public const int SKILL_AWAKEN_AWAKEN = 1;

	/// <summary>Result of a hero's skill condition, handed on to the ship weapon that fires it.</summary>
	public const int HERO_SKILL_COND_NG = 0;
	public const int HERO_SKILL_COND_OK = 1;
}
