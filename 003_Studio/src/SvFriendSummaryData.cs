/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvFriendSummaryData
{
	public int friend_num_max;
}
