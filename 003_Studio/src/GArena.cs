/// <summary>
/// Grand arena (guild attack) battles: the two teams whose player data BtlStartData keeps.
/// </summary>
public class GArena
{
	public enum TEAM
	{
		ATTACK,
		DEFENCE,
		NUM
	}
}
