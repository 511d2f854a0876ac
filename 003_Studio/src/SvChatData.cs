/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvChatData
{
	public int channel_range;
	public int max_message;
	public string max_save_num;
}
