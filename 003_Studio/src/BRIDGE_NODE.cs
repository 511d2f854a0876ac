// End of a boarding bridge.
public enum BRIDGE_NODE
{
	NONE,
}
