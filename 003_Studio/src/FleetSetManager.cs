using UnityEngine;

public class FleetSetManager
{
}
