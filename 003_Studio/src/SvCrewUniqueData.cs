/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewUniqueData
{
	public int id;
	public string name;
}
