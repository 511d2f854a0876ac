using UnityEngine;

/// <summary>
/// The path agents of the units, made once when the battle loads (units move straight at their
/// targets over the deck grid, so one root holds them).
/// </summary>
public static class PathAgentPool
{
	public static GameObject s_root;

	public static void Load()
	{
		s_root = new GameObject("PathAgent");
	}
}
