using UnityEngine;

public class UIResultPvP : MonoBehaviour
{
}
