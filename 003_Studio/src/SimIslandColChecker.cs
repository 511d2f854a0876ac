using UnityEngine;

/// <summary>
/// Tells whether a ship of the home port stands on an island: the islands' colliders lie on the
/// island layer, and a ray cast down through the ship finds them.
/// </summary>
public class SimIslandColChecker : MonoBehaviour
{
	public const int ISLAND_LAYER_MASK = 1 << 13;
	public const float RAY_HEIGHT = 100.0f;

	static SimIslandColChecker s_instance;

	/// <summary>The checker of the scene (made when the scene has none).</summary>
	public static SimIslandColChecker Instance
	{
		get
		{
			if (s_instance == null) s_instance = new GameObject("SimIslandColChecker").AddComponent<SimIslandColChecker>();
			return s_instance;
		}
	}

	public bool IsOnIsland(SimShip ship)
	{
		Ray ray = new Ray(ship.transform.position + Vector3.up * RAY_HEIGHT, Vector3.down);
		RaycastHit hit;
		return Physics.Raycast(ray, out hit, RAY_HEIGHT * 2.0f, ISLAND_LAYER_MASK);
	}
}
