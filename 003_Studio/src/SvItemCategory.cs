/// <summary>
/// Item categories of the server (GameDef.PRIZE_TYPE_*) that the quest list asks for.
/// </summary>
public enum SvItemCategory
{
	RAID_KEY = GameDef.PRIZE_TYPE_RAID_KEY,
}
