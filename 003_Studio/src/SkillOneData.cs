/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SkillOneData
{
	public int skill_id;
	public int awaken;
	public int level;
}
