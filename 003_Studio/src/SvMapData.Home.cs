/// <summary>
/// The area whose story quests lead into this map (the map's base area).
/// </summary>
public partial class SvMapData
{
	public int base_area;
}
