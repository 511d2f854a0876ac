using UnityEngine;

/// <summary>
/// One cell of a ship's deck grid: where it is (ship local), and whether units can stand on it,
/// land on it and pass through it.
/// </summary>
[System.Serializable]
public class ShipCell
{
	public Vector3 center;
	public bool is_ship = true;
	public bool can_pass = true;
	public bool can_land = true;
}
