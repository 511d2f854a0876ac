/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvDailyMission
{
	public int place_id;
	public int is_received;
	public string title_text;
	public string explain_text;
	public int val;
	public int max_val;
	public SvItemData[] reward_list;
	public int is_completed;
	public int mission_id;
}
