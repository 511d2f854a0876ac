/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewData
{
	public int id;
	public int unit_type_id;
	public int growth_type;
	public int crew_type_id;
}
