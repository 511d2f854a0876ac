/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvRotationBanner
{
	public long start_time;
	public long end_time;
	public float timer;
	public string banner_file_name;
	public string action_url;
	public int group_id;
}
