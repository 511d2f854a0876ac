// Stand-in for NGUI's UIDrawCall (NGUI widget kit): a draw call's render queue. Nothing is drawn, so none is ever made.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;
}
