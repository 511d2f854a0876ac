/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public struct SSvChatRoom
{
	public int chan;
	public string cat;
	public string name;
	public int say;
}
