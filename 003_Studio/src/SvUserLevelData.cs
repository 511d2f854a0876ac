/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvUserLevelData
{
	public int req_exp;
	public int level_id;
}
