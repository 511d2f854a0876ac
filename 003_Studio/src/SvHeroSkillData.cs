/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroSkillData
{
	public int id;
	public string name;
	public string explanation;
	public float first_wait_time;
	public float interval;
}
