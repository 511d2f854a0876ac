/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvUnitCommuData
{
	public int serif_set_id;
	public int commu_type;
}
