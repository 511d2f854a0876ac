using UnityEngine;

public class UIShipLife : MonoBehaviour
{
}
