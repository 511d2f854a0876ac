// Stand-in for NGUI's UIWidgetContainer (NGUI widget kit): the base of NGUI's container and control scripts.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
