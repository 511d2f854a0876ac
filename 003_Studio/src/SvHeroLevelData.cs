/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroLevelData
{
	public int level_id;
	public int req_exp;
}
