/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvCrewSkillData
{
	public int effect_param;
	public int effect_id;
	public int skill_text_id;
	public int explain_text_id;
	public int skill;
}
