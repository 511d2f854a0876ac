/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroPersonalData
{
	public int name_text_id;
	public string nickname_awakening;
	public string nickname;
	public string description;
	public int id;
	public int is_story_chara;
}
