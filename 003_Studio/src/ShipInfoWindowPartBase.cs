using UnityEngine;

/// <summary>
/// One part of the ship info window; the window hands each part the user ship id to show.
/// </summary>
public abstract class ShipInfoWindowPartBase : MonoBehaviour
{
	public abstract void SetData(long id, bool is_button);
}
