/// <summary>
/// The rows of a hero's skill list, in the order HeroInfoSkillList builds them.
/// </summary>
public enum HeroInfoSkillType
{
	Tokusei,
	AreaSP,
	JobChangeSkill,
	ActiveSkill,
	PassiveSkill,
	AwokenQuestButton,
}
