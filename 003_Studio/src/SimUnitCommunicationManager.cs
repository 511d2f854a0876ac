using UnityEngine;

public class SimUnitCommunicationManager
{
}
