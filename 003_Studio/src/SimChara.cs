using UnityEngine;

public class SimChara : MonoBehaviour
{
}
