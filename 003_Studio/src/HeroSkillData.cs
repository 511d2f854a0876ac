/// <summary>
/// Flags of a hero's skill rows (SkillOneData).
/// </summary>
public static class HeroSkillData
{
	/// <summary>
	/// awaken: ON for a skill the hero has only once awoken.
	/// </summary>
	public enum SkillAwakenFlg
	{
		ON = 1,
	}
}
