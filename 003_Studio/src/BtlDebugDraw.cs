using UnityEngine;

public class BtlDebugDraw : MonoBehaviour
{
}
