/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvLeagueData
{
	public int id;
	public string name;
}
