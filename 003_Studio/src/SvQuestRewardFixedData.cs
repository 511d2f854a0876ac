/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvQuestRewardFixedData
{
	public int id;
	public SvFixedItemData[] reward_fixed_list;
}
