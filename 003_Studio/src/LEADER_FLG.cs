/// <summary>
/// is_leader of a hero: ON for the fleet's commander.
/// </summary>
public enum LEADER_FLG
{
	ON = 1,
}
