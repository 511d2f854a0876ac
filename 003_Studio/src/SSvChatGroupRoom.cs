/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SSvChatGroupRoom
{
	public int chan;
	public string title;
	public int user_num;
	public sbyte password;
}
