/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvQuestRewardPackData
{
	public int id;
	public SvItemData[] reward_list;
}
