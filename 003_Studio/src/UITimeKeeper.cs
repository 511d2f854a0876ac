using UnityEngine;

public class UITimeKeeper : MonoBehaviour
{
}
