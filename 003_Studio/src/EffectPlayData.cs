/// <summary>
/// An effect play (master table row): the effect, the node it plays at and its end frame.
/// </summary>
public class EffectPlayData
{
	public DataTableKey key;

	public int eff_id;
	public BTL_NODE eff_node;
	public int eff_end_frame;
}
