using UnityEngine;

/// <summary>
/// A ship being placed on the home port's sea: whether it stands on the sea, and its colour while
/// its place cannot be taken.
/// </summary>
public partial class SimShip
{
	static readonly Color CANNOT_PLACE_COLOR = new Color(1.0f, 0.3f, 0.3f, 1.0f);

	/// <summary>True when the sea (its collider on the ocean layer) lies under the ship.</summary>
	public bool IsInsideFleetArea()
	{
		Ray ray = new Ray(transform.position + Vector3.up * 100.0f, Vector3.down);
		RaycastHit hit;
		return Physics.Raycast(ray, out hit, Mathf.Infinity, FleetSetManager.OCEAN_LAYER_MASK);
	}

	/// <summary>The ship is tinted while it cannot be placed where it is, and shown as it is otherwise.</summary>
	public void ChangeMateral(bool cannot_place)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			if (r.sharedMaterial != null)
			{
				r.sharedMaterial.color = cannot_place ? CANNOT_PLACE_COLOR : Color.white;
			}
		}
	}
}
