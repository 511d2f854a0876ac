/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvEventData
{
	public int id;
	public string name;
	public int[] area_id;
	public int boss_id;
	public int effect_item_id;
	public long term_start;
	public long term_end;
}
