/// <summary>
/// Kinds of entry in hero skill info, with fixed int values 0 to 5.
/// </summary>
public enum HeroInfoSkillType : int
{
    Tokusei = 0,
    JobChangeSkill = 1,
    ActiveSkill = 2,
    PassiveSkill = 3,
    AwokenQuestButton = 4,
    AreaSP = 5,
}
