/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SSvChatMessage
{
	public long uid;
	public string cat;
	public int world_id;
	public int user_id;
	public string user;
	public string msg;
}
