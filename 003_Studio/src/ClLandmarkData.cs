/// <summary>
/// A landmark (master table row).
/// </summary>
public class ClLandmarkData
{
	public DataTableKey key;

	public int name;							// 名前テキストID
	public float icon_height;
}
