/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvQuest3starData
{
	public int id;
	public int three_star_cp;
}
