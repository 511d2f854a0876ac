// Stand-in for NGUI's UIAnchor (NGUI widget kit): the side of the screen an object is anchored to; nothing is laid out on screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public bool runOnlyOnce = true;
}
