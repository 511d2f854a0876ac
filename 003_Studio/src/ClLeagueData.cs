/// <summary>
/// A league (master table row): its name, order, sprites and which buttons it shows.
/// </summary>
public class ClLeagueData
{
	public DataTableKey key;

	public string name;
	public int order;
	public string icon_name;
	public string bg_name;
	public bool btn_ranking;
	public bool btn_log;
}
