using UnityEngine;

/// <summary>
/// A cell of the ship info's list of sub objects, which the ship object info window is opened
/// from (null when it is opened from elsewhere).
/// </summary>
public class SimShipInfoSubObjCell : MonoBehaviour
{
}
