/// <summary>
/// A landmark at one level (master table row, found by landmark id and level).
/// </summary>
public class ClLandmarkLevelData
{
	public DataTableKey key;

	public int level;
	public string preview_texture;
}
