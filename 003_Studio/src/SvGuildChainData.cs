/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGuildChainData
{
	public int id;
	public int quest_id;
}
