using UnityEngine;

public class UIShipSelector : MonoBehaviour
{
}
