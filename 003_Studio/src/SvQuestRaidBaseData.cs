/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvQuestRaidBaseData
{
	public int id;
	public int cost_raid_key;
}
