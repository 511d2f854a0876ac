using UnityEngine;

/// <summary>
/// The range rings of the units' normal attacks, made once when the battle loads.
/// </summary>
public static class AttackRangePool
{
	public static GameObject s_root;

	public static void Load()
	{
		s_root = new GameObject("AttackRange");
	}
}
