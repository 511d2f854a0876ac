/// <summary>
/// Node names of the mast in the ship models (beside the ship object nodes that BtlFunc lists).
/// </summary>
public static class MastNodeConst
{
	public const string s_mast_node_name = "_mast_";
}
