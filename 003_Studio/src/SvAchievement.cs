/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvAchievement
{
	public int achievement_id;
	public int place_id;
	public long val;
	public long next_val;
	public int progress;
	public int progress_max;
	public int is_receivable;
	public SvItemData[] reward_list;
	public string title_text;
	public string explain_text;
	public string gpgsid;
}
