/// <summary>
/// A colour (attribute) type (master table row): damage rates against each colour and its frame sprites.
/// </summary>
public class ColorTypeData
{
	public DataTableKey key;

	public float[] attack_power;				// 相手の色ごと
	public float[] recovery_power;
	public string hero_icon_frame_name;
	public string ship_icon_frame_name;
	public string sortie_ship_select_name;
}
