/// <summary>
/// Grand arena (guild attack) battles: the three teams (one a round, each with both sides' player
/// data) that BtlStartData keeps.
/// </summary>
public class GArena
{
	public enum TEAM
	{
		FIRST,
		SECOND,
		THIRD,
		NUM
	}
}
