/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvHeroJobChangeData
{
	public int hero_id;
	public int job_level;
	public SvItemData[] materials;
}
