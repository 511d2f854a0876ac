/// <summary>
/// An effect play (master table row): the effect, the node it plays at and its end frame.
/// </summary>
public class EffectPlayData
{
	public DataTableKey key;

	public int eff_id;
	public string eff_node;
	public float eff_end_frame;
}
