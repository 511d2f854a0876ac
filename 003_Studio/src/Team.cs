/// <summary>
/// The formation a battle character belongs to (CharaBaseSetupData.team, CharaBase.m_team);
/// nothing reads a member of it yet.
/// </summary>
public class Team
{
}
