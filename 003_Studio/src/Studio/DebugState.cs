/*
 * Debug screen states, where Close is -1 so that Top starts at zero.
 */
namespace Studio
{
	public enum DebugState
	{
		Close = -1,
		Top,
		System,
		Battle,
		Sim,
		Map,
		Tool,
		LogView,
		Tutorial,
		GVG,
		League,
		PlayerParam,
		GetUserData
	}
}
