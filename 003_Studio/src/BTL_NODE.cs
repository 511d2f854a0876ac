// Node of a battle object.
public enum BTL_NODE
{
	LOCATE,
}
