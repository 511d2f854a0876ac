using UnityEngine;

public class ScrollArrow : MonoBehaviour
{
}
