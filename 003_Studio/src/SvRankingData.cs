/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvRankingData
{
	public int id;
	public string name;
	public int ct_type;
	public int ct_id;
	public long start;
	public long end;
}
