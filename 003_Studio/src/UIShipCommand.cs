using UnityEngine;

public class UIShipCommand : MonoBehaviour
{
}
