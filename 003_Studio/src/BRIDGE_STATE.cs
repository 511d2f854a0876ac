// State of a boarding bridge.
public enum BRIDGE_STATE
{
	NONE,
}
