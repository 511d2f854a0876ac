/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvUnitTypeData
{
	/// <summary>
	/// Holds one unit type's search, attack and defence reach, its speeds and attack time, and its
	/// name and description, with their forms for job changes.
	/// </summary>
	public int def_range;
	public int search_height;
	public int search_low;
	public int attack_range;
	public float speed;
	public float attack_time;
	public int attack_height;
	public int attack_low;
	public int search_range;
	public float mast_speed;
	public string name;
	public string[] job_change_names;
	public int id;
	public string desc;
	public string[] job_change_desc;
}
